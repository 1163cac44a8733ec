// Stand-in for the Unity engine's player loop, which is not rebuilt here: the example and the tests
// call Host to load a fresh scene, run frames of the engine's fixed step, and pause the app.
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
  public static class Time
  {
    public static float deltaTime => Host.step;
    public static float timeSinceLevelLoad => (float)Host.time;
  }

  public class WaitForSeconds
  {
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
      this.seconds = seconds;
    }
  }

  public static class Host
  {
    public const float step = 0.02f;
    public static bool quit;
    public static string openedURL;
    static bool paused;
    static int frame;
    static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), fresh = new List<MonoBehaviour>();
    static readonly List<(IEnumerator routine, double due)> routines = new List<(IEnumerator, double)>();
    static readonly List<(MonoBehaviour owner, string method, double due, float rate)> repeats = new List<(MonoBehaviour, string, double, float)>();

    internal static double time => frame * (double)step;

    // An empty scene at time 0, the phone at rest, and PlayerPrefs read from prefsFile.
    public static void Reset(string prefsFile)
    {
      GameObject.all.Clear();
      behaviours.Clear();
      fresh.Clear();
      routines.Clear();
      repeats.Clear();
      frame = 0;
      quit = paused = false;
      openedURL = null;
      Camera.main = null;
      Input.touches = new Touch[0];
      Input.keyDown = null;
      Input.acceleration = Vector3.zero;
      Input.compass = new Compass();
      Input.gyro = new Gyroscope();
      Input.location = new LocationService();
      // Numbers read the same on every machine.
      CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
      PlayerPrefs.Load(prefsFile);
    }

    internal static void Add(MonoBehaviour behaviour) => fresh.Add(behaviour);

    // One frame: new behaviours get Awake, OnApplicationPause(false), Main (UnityScript's top-level
    // code) and Start; then FixedUpdate, Update, the coroutines that are due and the due
    // InvokeRepeating calls.
    public static void Frame()
    {
      if (quit || paused) return;
      var starting = fresh.ToArray();
      fresh.Clear();
      behaviours.AddRange(starting);
      foreach (var behaviour in starting) Call(behaviour, "Awake");
      foreach (var behaviour in starting) Call(behaviour, "OnApplicationPause", false);
      foreach (var behaviour in starting) Call(behaviour, "Main");
      foreach (var behaviour in starting)
        if (Call(behaviour, "Start") is IEnumerator routine) StartCoroutine(routine);
      foreach (var behaviour in behaviours.ToArray()) Call(behaviour, "FixedUpdate");
      foreach (var behaviour in behaviours.ToArray()) Call(behaviour, "Update");
      foreach (var due in routines.ToArray())
        if (due.due <= time + 1e-9)
        {
          routines.Remove(due);
          StartCoroutine(due.routine);
        }
      for (int i = 0; i < repeats.Count; i++)
        if (repeats[i].due <= time + 1e-9)
        {
          var repeat = repeats[i];
          repeats[i] = (repeat.owner, repeat.method, repeat.due + repeat.rate, repeat.rate);
          Call(repeat.owner, repeat.method);
        }
      frame++;
    }

    // Frames for that many seconds; while the app is paused, that much time passes without frames.
    public static void Run(float seconds)
    {
      if (paused) Thread.Sleep((int)(seconds * 1000f));
      else for (int n = (int)Math.Round(seconds / step); n > 0; n--) Frame();
    }

    // The app goes to the background (true) or comes back (false).
    public static void Pause(bool pause)
    {
      paused = pause;
      foreach (var behaviour in behaviours.ToArray()) Call(behaviour, "OnApplicationPause", pause);
    }

    // Runs the routine to its next yield; it goes on when the wait it yields is over.
    internal static void StartCoroutine(IEnumerator routine)
    {
      if (routine.MoveNext()) routines.Add((routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : step)));
    }

    internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate) =>
      repeats.Add((owner, method, time + delay, rate));

    static object Call(MonoBehaviour behaviour, string method, params object[] args)
    {
      if (!behaviour.gameObject.activeInHierarchy) return null;
      var found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      return found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
  }
}
