/*
 * Runs each shared job against both variants through Theory rows, and checks the single-variant
 * rules: the speed reset above 800 km/h, climb in feet, the order in which Back closes things, and
 * settings read back after a reload into the same prefs file. Control returns the loaded variant's
 * controller as dynamic, so the stopwatch fields are reached the same way on either type.
 */
using System.Globalization;
using UnityEngine;

// The jobs that both variants share, and the rules and branches that the jobs rest on.
public class RuleTests : Play
{
  /// <summary>
  /// Dynamic member access is resolved only when the test runs, on whichever controller type came
  /// back.
  /// </summary>
  static dynamic Control(string variant) => variant == "full" ? Controller<ControlGPS>() : Controller<ControlGPS_ograniczony>();

  // F2 and L2.
  [Theory]
  [InlineData("full", "swipe SI 0 10")]
  [InlineData("limited", "tap AltimeterBG")]
  public void AltitudeEasesToTheFixInMetresOrFeet(string variant, string nextUnit)
  {
    Load(variant);
    Do("wait 1", "fix 0 0 100", "wait 10");
    Assert.Equal(("100", "m"), (Text("Altitude"), Text("AltitudeUnit")));
    Do("fix 0 0 150", "wait 0.5");
    Assert.InRange(int.Parse(Text("Altitude")), 101, 149);
    // After 20 s the altitude has settled at 150 m, which is 150 / 0.3048 = 492.1 ft, shown as
    // 492. Both nextUnit commands step km/h to ft/s.
    Do("wait 20", nextUnit, "wait 0.1");
    Assert.Equal(("492", "ft"), (Text("Altitude"), Text("AltitudeUnit")));
  }

  // F3 and L3.
  [Theory]
  [InlineData("full")]
  [InlineData("limited")]
  public void HeadingFollowsTheTrueOrTheMagneticNorth(string variant)
  {
    Load(variant);
    Do("heading 90 100", "wait 4");
    // In Geo mode the second number is used, and in Magnetic mode the first. Each shows as 360
    // minus the number: 360 - 100 = 260 and 360 - 90 = 270.
    Assert.Equal(("260°", "S\nGeo"), (Text("Heading"), Text("HeadingType")));
    Do("tap Compass", "wait 4");
    Assert.Equal(("270°", "S\nMagnetic"), (Text("Heading"), Text("HeadingType")));
  }

  // F5 and L5.
  [Theory]
  [InlineData("full")]
  [InlineData("limited")]
  public void StopwatchCountsSecondsAndRightSwipesStartAndStopIt(string variant)
  {
    Load(variant);
    // A pause while it is stopped changes nothing.
    Do("wait 0.1", "pause", "resume", "swipe StoperHUD 10 0", "wait 1");
    Assert.Equal("00:00:00:01", Text("Stopwatch"));
    // A right swipe on either gauge toggles the count, so the second second is not counted.
    Do("swipe Stoper 10 0", "wait 1");
    Assert.Equal("00:00:00:01", Text("Stopwatch"));
  }

  // F12 and L10.
  [Theory]
  [InlineData("full")]
  [InlineData("limited")]
  public void PickerAndExitQuestionOpenCloseAndYesQuits(string variant)
  {
    Load(variant);
    Do("wait 0.1", "key Menu", "wait 2.5");
    Assert.Equal(0.88f, At("Menu Cube").position.y, 0.001f);
    Do("tap Color Cube", "wait 2.5");
    // Color Cube closes the menu and raises the picker to 3.2. OK drops the picker to 5.5, and
    // Back with nothing open raises the question to 0.88.
    Assert.Equal((6.1f, 3.2f), (At("Menu Cube").position.y, At("Picker Pivot").position.y));
    Do("tap OK Cube", "wait 1", "key Escape", "wait 2.5");
    Assert.Equal((5.5f, 0.88f), (At("Picker Pivot").position.y, At("BG Cube").position.y));
    Do("tap Nie Cube", "wait 1.5");
    Assert.Equal(-2.9f, At("BG Cube").position.y, 0.001f);
    Do("key Escape", "wait 2.5", "tap Tak Cube");
    // Yes quits and also stops the location service.
    Assert.Equal(("quit\n", LocationServiceStatus.Stopped), (Said, Input.location.status));
  }

  [Fact]
  public void AJumpOver800ReadsZero()
  {
    Load("full");
    // 0.002 degrees in 1 s is 800.6 km/h.
    Do("wait 1", "fix 0 0 0", "wait 1", "fix 0.002 0 0", "wait 1");
    Assert.Equal(0f, Controller<ControlGPS>().d);
  }

  [Fact]
  public void ClimbAndAccelerationInFeetAreTakenOverTheGapBetweenFixes()
  {
    Load("full");
    Do("wait 0.1", "swipe SI 0 10", "wait 1", "fix 0 0 0", "wait 1.5", "fix 0.0001 0 10", "wait 1");
    // 10 m up and 7.4 m/s faster in 1.5 s: 21.9 ft/s and 16.2 ft/s².
    Assert.Equal(("22 ft/s", "16 ft/s²   Limit"), (Text("Climb"), Text("Acceleration")));
  }

  [Theory]
  [InlineData("full")]
  [InlineData("limited")]
  public void SpeedEasesToZeroWhenNoFixCameFor2s(string variant)
  {
    Load(variant);
    // The 5 s wait outlasts the limited variant's start hold. The second fix gives 0.00002° ≈ 2.2
    // m in 1 s, about 8 km/h, and 30 s with no new fix brings the speed to 0.
    Do("wait 5", "fix 0 0 0", "wait 1", "fix 0.00002 0 0", "wait 1.5");
    Assert.NotEqual("0", Text("Speed"));
    Do("wait 30");
    Assert.Equal("0", Text("Speed"));
  }

  [Theory]
  [InlineData("full")]
  [InlineData("limited")]
  public void StopwatchCarriesIntoTheNextFieldAndLeftSwipeResets(string variant)
  {
    Load(variant);
    Do("wait 0.1");
    var control = Control(variant);
    control.hour = 23;
    control.minute = 59;
    control.second = 59;
    // From 23:59:59, one counted second carries through every field: day 1 and hour 0, shown day
    // first.
    Do("swipe Stoper 10 0", "wait 1");
    Assert.Equal("01:00:00:00", Text("Stopwatch"));
    control.minute = 59;
    control.second = 59;
    // The second spent away is added on resume: 0:59:59 + 1 s becomes hour 1, minute 0 and second
    // 0, with the day still 1.
    Do("pause", "wait 1", "resume");
    Assert.Equal((1, 1, 0, 0), (control.day, control.hour, control.minute, control.second));
    Do("swipe Stoper -10 0", "wait 1");
    // The left swipe zeroes every field and leaves the count stopped, so nothing is added in the
    // following second.
    Assert.Equal(("00:00:00:00", 0, 0), (Text("Stopwatch"), (int)control.day, (int)control.second));
  }

  [Theory]
  [InlineData("pl-PL", "PL")]
  [InlineData("ru-RU", "RU")]
  public void TheFirstStartFollowsTheSystemLanguageThenTheStoredOne(string culture, string language)
  {
    CultureInfo.CurrentUICulture = new CultureInfo(culture);
    Load("limited");
    Do("wait 0.1");
    Assert.Equal(language, Text("Language"));
    Do("tap Opt", "wait 2.5", "tap Jezyk Cube");
    Load("limited");
    Do("wait 0.1");
    // The tap stored the next language, and on the reload the stored one wins over the system's.
    Assert.NotEqual(language, Text("Language"));
  }

  [Fact]
  public void FullSettingsAreReadBackAtStart()
  {
    Load("full");
    // Each of these steps is stored and read back after the reload: unit ft/s, Magnetic, English
    // after one toggle from Polish, and the HUD mirror.
    Do("wait 3.5", "swipe SI 0 10", "tap Compass", "key Menu", "wait 2.5", "tap Jezyk Cube", "tap HUD Cube");
    Load("full");
    Do("wait 0.1");
    Assert.Equal(("ft/s", "S\nMagnetic", "Exit?", -1f), (Text("Unit"), Text("HeadingType"), Text("Question"), At("Huds Pivot").localScale.x));
  }

  [Fact]
  public void LimitedSettingsAreReadBackAtStart()
  {
    CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
    Load("limited");
    // Bend Angle stores the 0.1 tilt as zero, so after the reload the same tilt reads 0°. One
    // Jezyk Cube step from English gives French.
    Do("tilt 0.1", "wait 5", "tap Bend Angle", "swipe SI 0 10", "tap Compass", "tap Opt", "wait 2.5", "tap Jezyk Cube", "tap HUD Cube");
    Load("limited");
    Do("tilt 0.1", "wait 5");
    Assert.Equal(("ft/s", "S\nMagnetic", "FR", -1f, "0°"), (Text("Unit"), Text("HeadingType"), Text("Language"), At("Land").localScale.x, Text("Lean")));
  }

  [Fact]
  public void FullBackClosesTheMenuElseThePickerElseAsksToExit()
  {
    Load("full");
    // With the menu open, Back only closes the menu, and the question stays down at -2.9.
    Do("wait 0.1", "key Menu", "wait 2.5", "key Escape", "wait 1.5");
    Assert.Equal((6.1f, -2.9f), (At("Menu Cube").position.y, At("BG Cube").position.y));
    Do("key Menu", "wait 2.5", "tap Color Cube", "wait 2.5", "key Escape", "wait 1");
    Assert.Equal((5.5f, -2.9f), (At("Picker Pivot").position.y, At("BG Cube").position.y));
    Do("key Escape", "wait 2.5", "key Escape", "wait 1.5");
    Assert.Equal(0.88f, At("BG Cube").position.y, 0.001f);
  }

  [Fact]
  public void LimitedBackClosesHelpElseTheMenuElseThePickerElseTogglesTheQuestion()
  {
    Load("limited");
    Do("wait 0.1", "tap Info", "key Escape", "wait 1.5");
    Assert.Equal((false, -2.9f), (Scene.objects["Help"].activeSelf, At("BG Cube").position.y));
    Do("tap Opt", "wait 2.5", "key Escape", "wait 1.5");
    Assert.Equal((6.1f, -2.9f), (At("Menu Cube").position.y, At("BG Cube").position.y));
    Do("key Menu", "wait 2.5", "tap Color Cube", "wait 2.5", "key Escape", "wait 1");
    Assert.Equal((5.5f, -2.9f), (At("Picker Pivot").position.y, At("BG Cube").position.y));
    Do("key Escape", "wait 2.5");
    Assert.Equal(0.88f, At("BG Cube").position.y, 0.001f);
    // Here a second Back lowers the question again.
    Do("key Escape", "wait 1.5");
    Assert.Equal(-2.9f, At("BG Cube").position.y, 0.001f);
  }

  [Theory]
  [InlineData("tap Nie Cube")]
  [InlineData("key Escape")]
  public void WebpageNoOrBackCancelsAndTheNextQuestionIsExit(string cancel)
  {
    CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
    Load("limited");
    Do("wait 0.1", "tap LogoSmall", "wait 2.5", cancel, "wait 1.5");
    Assert.Equal(-2.9f, At("BG Cube").position.y, 0.001f);
    // After the cancel, Back asks the exit question rather than the webpage one, and Yes then only
    // quits.
    Do("key Escape", "wait 2.5");
    Assert.Equal("Exit?", Text("Question"));
    Do("tap Tak Cube");
    Assert.Equal("quit\n", Said);
  }
}
