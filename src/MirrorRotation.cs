/*
 * Each frame, sets this object's local rotation to the offset, with the chosen axis instead taking
 * the target's negated world angle plus that axis's offset.
 */
using UnityEngine;

[System.Serializable]
public class MirrorRotation : MonoBehaviour
{
   
    Transform thisTransform;
    public Transform target;
    public Vector3 offset;
    public MirrorAxis axis;
   
    public virtual void Start()
    {
        // Update uses this cached transform, so Start must run first.
        thisTransform = transform;
    }
   
    public virtual void Update()
    {
        if(axis == MirrorAxis.X) {
            // Example: target x of 30 and offset.x of 10 give a local x of -20.
            thisTransform.localEulerAngles = new Vector3(-target.eulerAngles.x + offset.x, offset.y, offset.z);
        }
        else if(axis == MirrorAxis.Y) {
            thisTransform.localEulerAngles = new Vector3(offset.x, -target.eulerAngles.y + offset.y, offset.z);
        }
        else if(axis == MirrorAxis.Z) {
            thisTransform.localEulerAngles = new Vector3(offset.x, offset.y, -target.eulerAngles.z + offset.z);
        }
    }
}
