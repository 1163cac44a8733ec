/*
 * Makes this object follow a target transform each frame. Chosen world position axes are copied
 * with offsets, then chosen Euler angles with offsets. When a look-at target is set, the rotation
 * is then replaced by one computed from that target. Position and Rotation are serializable
 * inspector groups that hold the per-axis flags and offsets, with every axis enabled and every
 * offset zero at the start.
 */
using System;
using UnityEngine;

[Serializable]
public class Position
{
  public bool X;
  public float xOffset;
  public bool Y;
  public float yOffset;
  public bool Z;
  public float zOffset;

  public Position()
  {
    X = true;
    Y = true;
    Z = true;
  }
}

[Serializable]
public class Rotation
{
  public bool X;
  public float XOffset;
  public bool Y;
  public float YOffset;
  public bool Z;
  public float ZOffset;
  public Transform target;

  public Rotation()
  {
    X = true;
    Y = true;
    Z = true;
  }
}

[Serializable]
public class FollowTransform : MonoBehaviour
{
  public Transform targetTransform;
  private Transform thisTransform;
  public Position position;
  public Rotation rotation;

  public FollowTransform()
  {
    position = new Position();
    rotation = new Rotation();
  }

  public virtual void Start()
  {
    // Update uses this cached reference, and Unity runs Start before the first Update.
    thisTransform = transform;
  }

  public virtual void Update()
  {
    if (targetTransform)
    {
      if (position.X)
      {
        var _newX_ = targetTransform.position.x + position.xOffset;
        var _pos_ = thisTransform.position;
        _pos_.x = _newX_;
        thisTransform.position = _pos_;
      }
      if (position.Y)
      {
        var _newY_ = targetTransform.position.y + position.yOffset;
        var _pos_ = thisTransform.position;
        _pos_.y = _newY_;
        thisTransform.position = _pos_;
      }
      if (position.Z)
      {
        var _newZ_ = targetTransform.position.z + position.zOffset;
        var _pos_ = thisTransform.position;
        _pos_.z = _newZ_;
        thisTransform.position = _pos_;
      }
      // Axes not copied keep this object's own world angle.
      var _xAngle_ = thisTransform.eulerAngles.x;
      var _yAngle_ = thisTransform.eulerAngles.y;
      var _zAngle_ = thisTransform.eulerAngles.z;
      // For example, a target yaw of 90 with a YOffset of 10 gives this object a yaw of 100
      // degrees.
      if (rotation.X) _xAngle_ = targetTransform.eulerAngles.x + rotation.XOffset;
      if (rotation.Y) _yAngle_ = targetTransform.eulerAngles.y + rotation.YOffset;
      if (rotation.Z) _zAngle_ = targetTransform.eulerAngles.z + rotation.ZOffset;
      thisTransform.eulerAngles = new Vector3(_xAngle_, _yAngle_, _zAngle_);
    }
    // This runs even when targetTransform is unset, and it overrides the Euler copy above. The
    // forward axis is aimed along the line from rotation.target through this object.
    if (rotation.target) thisTransform.rotation = Quaternion.LookRotation(thisTransform.position - rotation.target.position);
  }

  public virtual void Main()
  {
  }
}
