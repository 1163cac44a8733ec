// Stand-in for the Unity engine, which is not rebuilt here: the scene's objects and components,
// with only the members that src/ and the example call.
using System.Collections;

namespace UnityEngine
{
  public class Object
  {
    public virtual string name { get; set; }

    // `if (obj)` is false for null.
    public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null);
  }

  public class GameObject : Object
  {
    internal static readonly List<GameObject> all = new List<GameObject>();
    readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
      this.name = name;
      transform = AddComponent<Transform>();
      all.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Only the flag changes; Unity also calls OnEnable or OnDisable on the object's behaviours.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    // The first active object of that name.
    public static GameObject Find(string name) => all.Find(o => o.name == name && o.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new()
    {
      var component = new T { gameObject = this };
      components.Add(component);
      if (component is MonoBehaviour behaviour) Host.Add(behaviour);
      return component;
    }

    public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public Component GetComponent(Type type) => gameObject.GetComponent(type);
  }

  public class MonoBehaviour : Component
  {
    public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(routine);

    public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.InvokeRepeating(this, methodName, time, repeatRate);

    /// <summary>
    /// Writes to standard error, where Unity's print logs through Debug.Log.
    /// </summary>
    public static void print(object message) => Console.Error.WriteLine(message);
  }

  public class TextMesh : Component
  {
    public string text;
  }

  public class MeshRenderer : Component
  {
    public bool enabled = true;
  }

  // A box: its transform's world position and scale.
  public class Collider : Component
  {
  }

  // An orthographic camera, 3 units from the screen's middle to its top, looking along its forward.
  public class Camera : Component
  {
    const float orthographicSize = 3f;
    /// <summary>
    /// A settable field that Scene assigns; Unity's Camera.main is read-only and finds the enabled
    /// camera tagged MainCamera.
    /// </summary>
    public static Camera main;

    static float unit => 2f * orthographicSize / Screen.height;

    public Ray ScreenPointToRay(Vector3 position)
    {
      var offset = new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0f);
      return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
      var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
      return new Vector3(local.x / unit + Screen.width / 2f, local.y / unit + Screen.height / 2f, local.z);
    }
  }

  public struct Ray
  {
    public Vector3 origin;
    public Vector3 direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
      this.origin = origin;
      this.direction = direction.normalized;
    }
  }

  public struct RaycastHit
  {
    public Collider collider;
  }

  public static class Physics
  {
    // The nearest collider of an active object that the ray crosses.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
      hitInfo = default(RaycastHit);
      float nearest = float.PositiveInfinity;
      foreach (var o in GameObject.all)
      {
        var collider = (Collider)o.GetComponent(typeof(Collider));
        if (collider == null || !o.activeInHierarchy) continue;
        Vector3 center = o.transform.position, size = o.transform.lossyScale;
        // Boxes here are axis-aligned with rotation ignored, and a ray starting inside a box hits
        // it at distance 0; Unity tests the rotated box and misses colliders the ray starts
        // inside.
        float enter = 0f, exit = float.PositiveInfinity;
        for (int axis = 0; axis < 3; axis++)
        {
          float half = Math.Abs(size[axis]) / 2f, from = center[axis] - half - ray.origin[axis], to = center[axis] + half - ray.origin[axis];
          if (half == 0f) exit = -1f;
          else if (ray.direction[axis] == 0f) { if (from > 0f || to < 0f) exit = -1f; }
          else
          {
            float a = from / ray.direction[axis], b = to / ray.direction[axis];
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
          }
        }
        if (enter <= exit && enter < nearest)
        {
          nearest = enter;
          hitInfo.collider = collider;
        }
      }
      return hitInfo.collider != null;
    }
  }
}
