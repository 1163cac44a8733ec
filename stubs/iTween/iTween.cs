// Replacement for the iTween animation plug-in, which no registry serves: own code written from
// its callers in src/, with the two calls they make. Each tween runs on the engine stand-in's
// frames, from where the object is when it starts to the target, and ends exactly on the target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
  class Tween
  {
    public Hashtable args;
    public float delay;
    public float time;
    public string easeType;
    public float elapsed;
    public bool started;
    public Vector3 from;
    public Vector3 to;
  }

  // One tween a kind: 0 moves the world position, 1 scales the local scale. A new one replaces the
  // one still under way.
  readonly Tween[] tweens = new Tween[2];

  public static void MoveTo(GameObject target, Hashtable args) => Begin(target, 0, args);

  public static void ScaleTo(GameObject target, Hashtable args) => Begin(target, 1, args);

  static void Begin(GameObject target, int kind, Hashtable args)
  {
    var tween = (iTween)target.GetComponent(typeof(iTween)) ?? target.AddComponent<iTween>();
    tween.tweens[kind] = new Tween { args = args, delay = Convert.ToSingle(args["delay"]), time = Convert.ToSingle(args["time"]), easeType = (string)args["easeType"] };
  }

  public virtual void Update()
  {
    for (int kind = 0; kind < 2; kind++)
    {
      var tween = tweens[kind];
      if (tween == null) continue;
      tween.elapsed += Time.deltaTime;
      if (tween.elapsed < tween.delay) continue;
      if (!tween.started)
      {
        tween.started = true;
        tween.from = kind == 0 ? transform.position : transform.localScale;
        tween.to = Target(tween.args, kind == 0 ? "position" : "scale", tween.from);
      }
      float t = (tween.elapsed - tween.delay) / tween.time;
      var value = t >= 1f ? tween.to : tween.from + (tween.to - tween.from) * Ease(tween.easeType, t);
      if (kind == 0) transform.position = value;
      else transform.localScale = value;
      if (t >= 1f) tweens[kind] = null;
    }
  }

  // The whole vector, or the axes given alone; an axis not given keeps its value.
  static Vector3 Target(Hashtable args, string whole, Vector3 from)
  {
    if (args.ContainsKey(whole)) return (Vector3)args[whole];
    return new Vector3(Axis(args, "x", from.x), Axis(args, "y", from.y), Axis(args, "z", from.z));
  }

  static float Axis(Hashtable args, string axis, float keep) => args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : keep;

  static float Ease(string easeType, float t)
  {
    switch (easeType)
    {
      case "easeOutExpo":
        return 1f - (float)Math.Pow(2, -10 * t);
      case "easeOutQuart":
        return 1f - (float)Math.Pow(1 - t, 4);
      case "easeOutElastic":
        return (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * 2 * Math.PI / 3)) + 1f;
      default:
        throw new ArgumentException("easeType " + easeType);
    }
  }
}
