/*
 * Drives the limited dashboard's scene with Play's commands and checks its texts, transforms and
 * ControlGPS_ograniczony fields. The constructor sets the invariant UI culture before each load,
 * so the dashboard starts in English; Play's Dispose puts the culture back. Tests that reload
 * reuse the same prefs file, so settings stored before the reload are read back.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

// One test a job of the limited dashboard (ControlGPS_ograniczony), through the example's scene.
public class LimitedTests : Play
{
  public LimitedTests()
  {
    // A system language that the dashboard has no texts for: English.
    CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
    Load("limited");
  }

  [Fact]
  public void SpeedIsHeldAtZeroFor5sAndCappedAt20()
  {
    // The two fixes come at 1 s and 2 s, and the check runs at 4 s. That is still inside the first
    // 5 s, so the text shows 0 although d already holds the capped 20.
    Do("wait 1", "fix 0 0 0", "wait 1", "fix 0.001 0 0", "wait 2");
    // 400 km/h, capped at 5.5555553 m/s in km/h.
    Assert.Equal(("0", 20f), (Text("Speed"), (float)Math.Round(Controller<ControlGPS_ograniczony>().d, 4)));
    Do("wait 2", "fix 0.002 0 0", "wait 1.5");
    // At 7.5 s the hold is over, and the shown speed is easing up toward the cap of 20.
    Assert.InRange(int.Parse(Text("Speed")), 10, 20);
  }

  [Fact]
  public void TapOnBendAngleStoresThePresentTiltAsZero()
  {
    Do("tilt 0.2", "wait 5");
    Assert.Equal("18°", Text("Lean"));
    Do("tap Bend Angle", "wait 5");
    Assert.Equal("0°", Text("Lean"));
    Do("tilt 0", "wait 5");
    // The tap stored the 18° tilt as zero. Tilt 0 then reads as -18°, which the pivot shows as 360
    // - 18 = 342 and Lean shows as 18°.
    Assert.Equal((342f, "18°"), ((float)Math.Round(At("Bend Pivot").localEulerAngles.y), Text("Lean")));
  }

  [Fact]
  public void UnitsStepWithSwipesAndAltimeterTaps()
  {
    Do("wait 4", "swipe SI 0 10");
    Assert.Equal("ft/s", Text("Unit"));
    // Each tap steps the unit forward, as an upward swipe does: ft/s, mph, m/s. The downward swipe
    // then steps back to mph.
    Do("tap AltimeterBG", "tap AltimeterBG");
    Assert.Equal(("m/s", 1f), (Text("Unit"), Controller<ControlGPS_ograniczony>().s1));
    Do("swipe spdHUD 0 -10");
    Assert.Equal(("mph", 2.23704f), (Text("Unit"), Controller<ControlGPS_ograniczony>().s1));
  }

  [Fact]
  public void JezykCubeCyclesSixLanguages()
  {
    Do("wait 0.1");
    Assert.Equal(("EN", "Exit?"), (Text("Language"), Text("Question")));
    Do("tap Opt", "wait 2.5");
    // Six taps step through all the languages and land back on English.
    foreach (var language in new[] { "FR", "PT", "RU", "KR", "PL", "EN" })
    {
      Do("tap Jezyk Cube");
      Assert.Equal(language, Text("Language"));
    }
    Assert.Equal("Exit?", Text("Question"));
  }

  [Fact]
  public void ClockFollowsTheLanguageAndKoreanPutsTheDateAfterTheTime()
  {
    Do("tap Opt", "wait 2.5", "tap Jezyk Cube");
    var now = DateTime.Now;
    Assert.Matches(@"^\w+, \d\d:\d\d[: ]\d\d\n" + now.Day + " " + new[] { "janv", "févr", "mars", "avril", "mai", "juin", "juil", "août", "sept", "oct", "nov", "déc" }[now.Month - 1] + " " + now.Year + "$", Text("Clock"));
    Do("tap Jezyk Cube", "tap Jezyk Cube", "tap Jezyk Cube");
    // Korean puts the time first, then the year, two spaces, the month with 월, the day, and a
    // one-letter weekday. That letter is checked against the string indexed by DayOfWeek, which
    // counts from Sunday as 0.
    var korean = Regex.Match(Text("Clock"), @"^\d\d:\d\d[: ]\d\d\n(\d{4})  (\d+) 월 (\d+) (\S)$");
    Assert.True(korean.Success, Text("Clock"));
    Assert.Equal(now.Year + " " + now.Month + " " + now.Day + " " + "일월화수목금토"[(int)now.DayOfWeek], string.Join(" ", korean.Groups.Values.Skip(1)));
  }

  [Fact]
  public void HudCubeMirrorsLandAtOnceAndTheStartSlidesItIn()
  {
    var shade = (MeshRenderer)Scene.objects["HUD Shade"].GetComponent(typeof(MeshRenderer));
    Do("wait 2.5", "tap Opt", "wait 2.5", "tap HUD Cube");
    Assert.Equal((-1f, false), (At("Land").localScale.x, shade.enabled));
    Load("limited");
    // The reload builds new objects, so the renderer is fetched again.
    shade = (MeshRenderer)Scene.objects["HUD Shade"].GetComponent(typeof(MeshRenderer));
    Do("wait 0.1");
    // The stored mirror comes back at once, while Land starts far off along z and slides to 0
    // within 2 s.
    Assert.InRange(At("Land").position.z, 100f, 130f);
    Do("wait 2");
    Assert.Equal((-1f, 0f, false), (At("Land").localScale.x, At("Land").position.z, shade.enabled));
  }

  [Fact]
  public void OptAndTheMenuKeyToggleTheMenu()
  {
    Do("wait 0.1", "tap Opt", "wait 2.5");
    Assert.Equal(0.88f, At("Menu Cube").position.y, 0.001f);
    Do("tap Opt", "wait 1.5");
    Assert.Equal(6.1f, At("Menu Cube").position.y, 0.001f);
    Do("key Menu", "wait 2.5");
    Assert.Equal(0.88f, At("Menu Cube").position.y, 0.001f);
    Do("key Menu", "wait 1.5");
    Assert.Equal(6.1f, At("Menu Cube").position.y, 0.001f);
  }

  [Fact]
  public void HelpShowsOnInfoAndBlocksSwipesTillHelpOrBack()
  {
    Do("wait 0.1", "tap Info", "swipe SI 0 10");
    Assert.Equal((true, "km/h"), (Scene.objects["Help"].activeSelf, Text("Unit")));
    Do("tap Help");
    Assert.False(Scene.objects["Help"].activeSelf);
    // Back closes the help as tapping it does, after which swipes step the unit again.
    Do("tap Info", "key Escape", "swipe SI 0 10");
    Assert.Equal((false, "ft/s"), (Scene.objects["Help"].activeSelf, Text("Unit")));
  }

  [Fact]
  public void LogoSmallAsksToOpenTheWebpageAndYesOpensItAndQuits()
  {
    Do("wait 0.1", "tap LogoSmall", "wait 2.5");
    Assert.Equal("Open webpage?", Text("Question"));
    Do("tap Tak Cube");
    // Said holds everything written to Phone's output: the open request, then quit.
    Assert.Equal("open https://developer.example/posts\nquit\n", Said);
  }
}
