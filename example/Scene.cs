/*
 * Builds a fresh scene for either variant in code: the camera, the tappable boxes, the text meshes
 * and the control script with its inspector fields filled. Load resets the Host first, then
 * creates the objects, each registered by name in objects so that Phone can find them. Behaviours
 * added here only start on the Host's next frame, so every field is set before they run.
 */
using UnityEngine;

// The host's part of a scene, which is not written as an engine scene: the objects that the
// scripts look up by name, with the real components and their inspector values.
public static class Scene
{
  /// <summary>
  /// Keyed by name; a later object of the same name replaces the earlier one in this lookup.
  /// </summary>
  public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
  /// <summary>
  /// Kept in creation order, which is the order in which Phone's show prints them.
  /// </summary>
  public static readonly List<TextMesh> texts = new List<TextMesh>();

  // The Polish and English texts of the eight labels, interleaved.
  static readonly string[] words =
  {
    "Wyjść?", "Exit?", "Tak", "Yes", "Nie", "No", "Ustawienia", "Settings", "PL", "EN",
    "Prawo - start/stop\nLewo - reset", "Right - start/stop\nLeft - reset", "Zmień\njednostke", "Change\nunit",
    "Dotknij,\naby wyrównać", "Tap to\nalign"
  };

  // A fresh scene of "full" or "limited", its settings kept in prefsFile.
  public static void Load(string variant, string prefsFile)
  {
    // Reset comes first because it empties the engine's object and behaviour lists and reloads
    // PlayerPrefs, so nothing from an earlier Load survives.
    Host.Reset(prefsFile);
    objects.Clear();
    texts.Clear();
    bool full = variant == "full";
    // With the camera at y 0.5 and a half-height of 3 units, the view spans y -2.5 to 3.5 and x
    // about -5.33 to 5.33.
    var camera = Make("Main Camera", null, 0f, 0.5f, -10f);
    Camera.main = camera.AddComponent<Camera>();
    var hud = Make(full ? "Huds Pivot" : "Land", null, 0f, 0f, 0f);
    Button("Stoper", null, -3.5f, 2.5f, 0f, 2f);
    Button("SI", null, 3.5f, 2.5f, 0f, 2f);
    Button("StoperHUD", hud, -2f, -2f, 0f, 1.2f);
    Button("spdHUD", hud, 0f, -2f, 0f, 1.2f);
    Button("altHUD", hud, 2f, -2f, 0f, 1.2f);
    var compass = Button("Compass", null, 0f, 0f, 0f, 1f);
    var compassPivot = Make("Compass Pivot", compass, 0f, 0f, 0f);
    var bendPivot = Make("Bend Pivot", null, -3.5f, -1f, 0f);
    Button("Bend Angle", null, -3.5f, -1f, 0f, 1f);
    Button("AltimeterBG", null, 3.5f, -1f, 0f, 1f);
    // The confirmation's buttons start below the view (Tak Cube at y -3.4) and the menu's above it
    // (y 6.1), so tapping them reports them off the screen until their parent is moved.
    var confirm = Make("BG Cube", null, -0.09f, -2.9f, -1.16f);
    Button("Tak Cube", confirm, -1f, -0.5f, 0f, 1f);
    Button("Nie Cube", confirm, 1f, -0.5f, 0f, 1f);
    var menu = Make("Menu Cube", null, -0.09f, 6.1f, -1.16f);
    Button("Jezyk Cube", menu, -1.5f, 0f, 0f, 1.2f);
    Button("HUD Cube", menu, 0f, 0f, 0f, 1.2f);
    Button("Color Cube", menu, 1.5f, 0f, 0f, 1.2f);
    var picker = Make("Picker Pivot", null, 1f, 5.5f, -4f);
    Button("OK Cube", picker, 0f, -0.5f, 0f, 1f);
    // The order matters, because the control receives these texts by position; the two variants
    // differ after Altitude.
    var holder = Texts(full
      ? new[] { "Stopwatch", "Unit", "Speed", "Lean", "Heading", "HeadingType", "Altitude", "Clock", "Position", "Climb", "Acceleration", "AltitudeUnit" }
      : new[] { "Stopwatch", "Unit", "Speed", "Lean", "Heading", "HeadingType", "Altitude", "AltitudeUnit", "Clock" });
    var labels = Texts(new[] { "Question", "Yes", "No", "Settings", "Language", "StopwatchHelp", "UnitHelp", "AlignHelp" });
    if (full)
    {
      // AddComponent only queues the behaviour with the Host, and its Awake and Start run on the
      // next frame, after the fields below are set.
      var control = camera.AddComponent<ControlGPS>();
      control.TextHolder = holder;
      control.words = words;
      control.languageTextHolder = labels;
      var compassHud = Make("CompassHUD", hud, 0f, 1.5f, 0f);
      var mirror = compassHud.AddComponent<MirrorRotation>();
      mirror.target = compassPivot.transform;
      mirror.axis = MirrorAxis.Y;
      var tape = Make("Speed Tape", null, 4.5f, 0f, 1f).AddComponent<HUDdisplayController>();
      // Creates sixteen marks one unit apart, from y 7 down to y -8.
      tape.objects = Enumerable.Range(0, 16).Select(i => Make("long" + i, tape.gameObject, 0f, 7 - i, 0f)).ToArray();
      tape.labels = Texts(new[] { "long3 Label", "long8 Label", "long13 Label" });
      var globe = Make("Globe", null, 0f, 0f, 20f).AddComponent<LatLong_js>();
      globe.myobject = Make("Marker", globe.gameObject, 0f, 0f, 0f).transform;
      Make("Lean HUD", null, 0f, 0f, 0f).AddComponent<FollowTransform>().targetTransform = bendPivot.transform;
      Make("Compass Copy", null, 0f, 0f, 0f).AddComponent<Constrain_translate>().target = compassPivot.transform;
    }
    else
    {
      var control = camera.AddComponent<ControlGPS_ograniczony>();
      control.TextHolder = holder;
      control.languageTextHolder = labels;
      control.hudHide = new[] { Make("HUD Shade", hud, 0f, 0f, 0.5f).AddComponent<MeshRenderer>() };
      Button("Opt", null, 4.8f, 3.2f, 0f, 0.6f);
      Button("LogoSmall", null, -4.6f, -2.2f, 0f, 0.6f);
      Button("Info", null, 4.6f, -2.2f, 0f, 0.6f);
      control.helpPlane = Button("Help", null, 0f, 0.5f, -2f, 10f, 6f);
      // While inactive, the help plane is skipped by Touch, Raycast and GameObject.Find.
      control.helpPlane.SetActive(false);
    }
  }

  /// <summary>
  /// Throws KeyNotFoundException for an unknown name, and gives null when the object has no
  /// TextMesh.
  /// </summary>
  public static TextMesh Text(string name) => (TextMesh)objects[name].GetComponent(typeof(TextMesh));

  static GameObject Make(string name, GameObject parent, float x, float y, float z)
  {
    var made = new GameObject(name);
    // The parent is set first, so the position below is relative to it; a null parent makes a root
    // object.
    made.transform.parent = parent?.transform;
    made.transform.localPosition = new Vector3(x, y, z);
    objects[name] = made;
    return made;
  }

  // An object with a box collider, width units wide and height high.
  static GameObject Button(string name, GameObject parent, float x, float y, float z, float width, float height = 0.6f)
  {
    var button = Make(name, parent, x, y, z);
    // The scale is the collider box's size: Stoper's 2 by 0.6 units is 240 by 72 pixels on screen.
    button.transform.localScale = new Vector3(width, height, 0.1f);
    button.AddComponent<Collider>();
    return button;
  }

  static TextMesh[] Texts(string[] names) => names.Select(name =>
  {
    var text = Make(name, null, 0f, 0f, 0f).AddComponent<TextMesh>();
    texts.Add(text);
    return text;
  }).ToArray();
}
