// Stand-in for the Unity engine, which is not rebuilt here: a transform, its world values taken
// through the parent chain, a negative scale included.
namespace UnityEngine
{
  public class Transform : Component
  {
    /// <summary>
    /// A plain field: assigning it keeps the local values, so the world pose moves, whereas Unity's
    /// parent setter keeps the world pose.
    /// </summary>
    public Transform parent;
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    Quaternion local = Quaternion.identity;

    // Assigning normalizes, as the engine does.
    public Quaternion localRotation { get => local; set => local = value.normalized; }

    public Quaternion rotation
    {
      get => parent == null ? local : parent.rotation * local;
      set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 position
    {
      get => parent == null ? localPosition : parent.TransformPoint(localPosition);
      set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
    }

    public Vector3 localEulerAngles { get => local.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
    public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

    public Vector3 TransformPoint(Vector3 point)
    {
      var inParent = localPosition + local * Vector3.Scale(localScale, point);
      return parent == null ? inParent : parent.TransformPoint(inParent);
    }

    public Vector3 InverseTransformPoint(Vector3 point)
    {
      if (parent != null) point = parent.InverseTransformPoint(point);
      point = Quaternion.Inverse(local) * (point - localPosition);
      return new Vector3(point.x / localScale.x, point.y / localScale.y, point.z / localScale.z);
    }
  }
}
