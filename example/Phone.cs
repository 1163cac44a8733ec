using System.Globalization;
using UnityEngine;

// The phone's part: one command a line, turned into what the engine stand-in's input holds.
public static class Phone
{
  public static TextWriter output = Console.Out;

  public static void Do(string line)
  {
    line = line.Trim();
    if (line.Length == 0 || line.StartsWith("#")) return;
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // rest is the line after the command word, so names with spaces, such as Speed Tape, stay
    // whole.
    string rest = line.Substring(words[0].Length).Trim();
    switch (words[0])
    {
      case "wait":
        Host.Run(Number(words[1]));
        break;
      case "fix":
        // The fix carries the current level time, so reporting the same place again still gives a
        // value unequal to the last one.
        Input.location.lastData = new LocationInfo { latitude = Number(words[1]), longitude = Number(words[2]), altitude = Number(words[3]), timestamp = Time.timeSinceLevelLoad };
        break;
      case "tilt":
        Input.acceleration.x = Number(words[1]);
        break;
      case "heading":
        Input.compass.magneticHeading = Number(words[1]);
        Input.compass.trueHeading = Number(words[2]);
        break;
      case "tap":
        Touch(rest, new Vector2(0f, 0f), TouchPhase.Began);
        break;
      case "swipe":
        // The last two words are the delta, and every word between them and the command is the
        // name: "swipe Speed Tape 0 -40" touches Speed Tape with a delta of (0, -40).
        Touch(string.Join(" ", words[1..^2]), new Vector2(Number(words[^2]), Number(words[^1])), TouchPhase.Moved);
        break;
      // An unknown key name fails this guard and falls through to default.
      case "key" when Enum.TryParse(rest, out KeyCode key):
        Input.keyDown = key;
        Host.Frame();
        Input.keyDown = null;
        break;
      case "pause":
      case "resume":
        Host.Pause(words[0] == "pause");
        break;
      case "show" when rest.Length == 0:
        foreach (var text in Scene.texts) output.WriteLine(text.name + ": " + text.text?.Replace("\n", "\\n"));
        break;
      case "show" when Scene.objects.TryGetValue(rest, out var shown):
        var t = shown.transform;
        output.WriteLine($"{rest} position {Format(t.position)} euler {Format(t.eulerAngles)} scale {Format(t.localScale)}");
        break;
      default:
        Console.Error.WriteLine("unknown command or name: " + line);
        break;
    }
    // The address is reported once and then cleared, so the next command does not print it again.
    if (Host.openedURL != null) output.WriteLine("open " + Host.openedURL);
    Host.openedURL = null;
    if (Host.quit) output.WriteLine("quit");
  }

  // One frame with a finger on the collider's screen point, then one with none.
  static void Touch(string name, Vector2 delta, TouchPhase phase)
  {
    if (!Scene.objects.TryGetValue(name, out var target) || target.GetComponent(typeof(Collider)) == null || !target.activeInHierarchy)
    {
      Console.Error.WriteLine("no collider shown named " + name);
      return;
    }
    // For example, Stoper at (-3.5, 2.5, 0), seen by the camera at (0, 0.5, -10) at 120 pixels a
    // unit, lands on (220, 600).
    var point = Camera.main.WorldToScreenPoint(target.transform.position);
    if (point.x < 0f || point.x > Screen.width || point.y < 0f || point.y > Screen.height)
    {
      Console.Error.WriteLine(name + " is off the screen");
      return;
    }
    Input.touches = new[] { new Touch { position = new Vector2(point.x, point.y), deltaPosition = delta, phase = phase } };
    Host.Frame();
    // The empty frame that follows lets the scripts see the finger lifted.
    Input.touches = new Touch[0];
    Host.Frame();
  }

  /// <summary>
  /// Invariant culture makes 0.5 parse the same under any locale; text that is not a number throws
  /// FormatException.
  /// </summary>
  static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

  /// <summary>
  /// Gives up to two decimals with trailing zeros dropped: 2.456 gives 2.46 and 3 gives 3.
  /// </summary>
  static string Format(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
}
