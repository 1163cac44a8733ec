// Stand-in for the Unity engine and the Android phone under it, which are not rebuilt here: the
// phone's input and services, set by the host from what the user does.
using System.Globalization;

namespace UnityEngine
{
  public enum RuntimePlatform { Android }

  public enum SystemLanguage { English, French, Korean, Polish, Portuguese, Russian, Unknown }

  public enum KeyCode { Escape, Menu }

  public enum TouchPhase { Began, Moved, Ended }

  public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

  public struct Touch
  {
    public Vector2 position;
    public Vector2 deltaPosition;
    public TouchPhase phase;
  }

  public class Compass
  {
    public bool enabled;
    public float magneticHeading;
    public float trueHeading;
  }

  public class Gyroscope
  {
    public float updateInterval;
  }

  // Compared by value: a fix at the same place at a later time is a new fix.
  public struct LocationInfo
  {
    public float latitude;
    public float longitude;
    public float altitude;
    public double timestamp;
  }

  public class LocationService
  {
    public bool isEnabledByUser = true;
    public LocationServiceStatus status = LocationServiceStatus.Stopped;
    public LocationInfo lastData;

    public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
    {
      if (isEnabledByUser) status = LocationServiceStatus.Running;
    }

    public void Stop() => status = LocationServiceStatus.Stopped;
  }

  public static class Input
  {
    public static Touch[] touches = new Touch[0];
    // The key that went down in this frame, if any.
    public static KeyCode? keyDown;
    public static Vector3 acceleration;
    public static Compass compass = new Compass();
    public static Gyroscope gyro = new Gyroscope();
    public static LocationService location = new LocationService();

    public static int touchCount => touches.Length;

    public static Touch GetTouch(int index) => touches[index];

    public static bool GetKeyDown(KeyCode key) => keyDown == key;
  }

  public static class Application
  {
    public static RuntimePlatform platform => RuntimePlatform.Android;

    // From the machine's culture: pl_PL gives Polish, C gives Unknown.
    public static SystemLanguage systemLanguage
    {
      get
      {
        var culture = CultureInfo.CurrentUICulture;
        if (!culture.IsNeutralCulture) culture = culture.Parent;
        return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
      }
    }

    public static void Quit() => Host.quit = true;

    // The host is told the address; nothing goes on the network.
    public static void OpenURL(string url) => Host.openedURL = url;
  }

  public static class SystemInfo
  {
    public static bool supportsAccelerometer => true;
    public static bool supportsLocationService => true;
  }

  public static class Screen
  {
    public static int sleepTimeout;
    public static int width => 1280;
    public static int height => 720;
  }

  // Kept in a plain text file, a "key=value" line each, so that what is stored survives a restart.
  public static class PlayerPrefs
  {
    static readonly Dictionary<string, string> values = new Dictionary<string, string>();
    static string file;

    internal static void Load(string path)
    {
      file = path;
      values.Clear();
      if (!File.Exists(path)) return;
      foreach (var line in File.ReadAllLines(path))
      {
        int split = line.IndexOf('=');
        values[line.Substring(0, split)] = line.Substring(split + 1);
      }
    }

    public static int GetInt(string key, int defaultValue = 0) =>
      values.TryGetValue(key, out var text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;

    public static float GetFloat(string key, float defaultValue = 0f) =>
      values.TryGetValue(key, out var text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue;

    public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);

    public static void SetFloat(string key, float value) => values[key] = value.ToString("R", CultureInfo.InvariantCulture);

    public static void Save() => File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
  }
}
