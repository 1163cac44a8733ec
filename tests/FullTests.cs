/*
 * Drives the full dashboard's scene with Play's phone commands (waits, fixes of latitude,
 * longitude and altitude, tilts, swipes, taps and keys), then checks the shown texts, the
 * transforms and ControlGPS fields. The constructor reloads the scene for each test into that
 * test's own prefs file, so no test sees settings stored by another. With no tap of Jezyk Cube the
 * labels are Polish, and one tap turns them English.
 */
using System.Text.RegularExpressions;
using UnityEngine;

// One test a job of the full dashboard (ControlGPS), through the example's scene.
public class FullTests : Play
{
  public FullTests() => Load("full");

  [Fact]
  public void SpeedIsTheDistanceBetweenFixesOverTheirGapAndEasesIn()
  {
    Do("wait 1", "fix 0 0 1000", "wait 1", "fix 0.001 0 1000", "wait 0.5");
    // 0.001 degrees of latitude are 111.2 m at 1 km up; in 1 s that is 400.4 km/h.
    Assert.Equal(400.4f, Controller<ControlGPS>().d, 0.1f);
    // This is read 0.5 s after the second fix, while the shown speed still eases toward d. The
    // check wants it at least 100 and below the reading one second later, which itself must sit
    // between 250 and 400.
    int early = int.Parse(Text("Speed"));
    Do("wait 1");
    Assert.InRange(early, 100, int.Parse(Text("Speed")) - 1);
    Assert.InRange(int.Parse(Text("Speed")), 250, 400);
  }

  [Fact]
  public void LeanTurnsBendPivotAndShowsItsSize()
  {
    Do("tilt 0.2", "wait 3");
    // A tilt of 0.2 gives 18° once 3 s of easing have passed.
    Assert.Equal(18f, At("Bend Pivot").localEulerAngles.y, 0.1f);
    Assert.Equal("18°", Text("Lean"));
    Do("tilt -0.1", "wait 3");
    // Unity reports Euler angles from 0 to 360, so the -9° of tilt -0.1 reads 360 - 9 = 351, while
    // Lean shows only the size, 9°.
    Assert.Equal(351f, At("Bend Pivot").localEulerAngles.y, 0.1f);
    Assert.Equal("9°", Text("Lean"));
  }

  [Fact]
  public void StopwatchGoesOnFromAPause()
  {
    Do("swipe Stoper 10 0", "wait 1", "pause", "wait 2", "resume", "wait 1");
    // Coming back adds the 2 s away to the count of 1 s, and it goes on a second a second.
    Assert.Equal("00:00:00:04", Text("Stopwatch"));
  }

  [Fact]
  public void UnitSwipesStepAndWrapBothWays()
  {
    Do("wait 0.1");
    Assert.Equal("km/h", Text("Unit"));
    // Each upward swipe steps the unit once, whichever gauge takes it: km/h, ft/s, mph, then m/s.
    // A downward swipe steps back. s1 is the factor from metres a second, 1 for m/s and 2.23704
    // for mph.
    Do("swipe SI 0 10", "swipe spdHUD 0 10");
    Assert.Equal("mph", Text("Unit"));
    Do("swipe altHUD 0 10");
    Assert.Equal(("m/s", 1f), (Text("Unit"), Controller<ControlGPS>().s1));
    Do("swipe SI 0 -10");
    Assert.Equal(("mph", 2.23704f), (Text("Unit"), Controller<ControlGPS>().s1));
  }

  [Fact]
  public void LanguageTogglesTheLabelsClockAndPosition()
  {
    Do("key Menu", "wait 2.5", "tap Jezyk Cube");
    Assert.Equal(("Exit?", "Settings"), (Text("Question"), Text("Settings")));
    Assert.StartsWith(DateTime.Now.DayOfWeek + ", ", Text("Clock"));
    Assert.StartsWith("Lat: ", Text("Position"));
    Do("tap Jezyk Cube");
    Assert.Equal(("Wyjść?", "Ustawienia"), (Text("Question"), Text("Settings")));
    Assert.StartsWith("Szer: ", Text("Position"));
  }

  [Fact]
  public void ClockShowsWeekdayTimeWithABlinkingColonAndDate()
  {
    Do("key Menu", "wait 2.5", "tap Jezyk Cube");
    var clock = Regex.Match(Text("Clock"), @"^(\w+), \d\d:\d\d([: ])(\d\d)\n(\d+) (\w+) (\d{4})$");
    Assert.True(clock.Success, Text("Clock"));
    // The colon shows on even seconds and a blank on odd ones: 12:05:08 shows ":", and 12:05 09
    // shows a blank. Group 5, the month name, is not checked.
    Assert.Equal(int.Parse(clock.Groups[3].Value) % 2 == 0 ? ":" : " ", clock.Groups[2].Value);
    var now = DateTime.Now;
    Assert.Equal(now.DayOfWeek + " " + now.Day + " " + now.Year, clock.Groups[1] + " " + clock.Groups[4] + " " + clock.Groups[6]);
  }

  [Fact]
  public void PositionShowsTheLastFix()
  {
    Do("wait 1", "fix 52.25 -21.5 0", "wait 0.1");
    Assert.Equal("Szer: 52.25\nDł: -21.5", Text("Position"));
  }

  [Fact]
  public void ClimbAndAccelerationRefreshOnceASecond()
  {
    Do("wait 1", "fix 0 0 0", "wait 1.5", "fix 0.0001 0 10", "wait 0.2");
    // Only 0.2 s after the second fix, climb still shows 0, because the readings refresh once a
    // second. After the next wait: 10 m / 1.5 s = 6.7, shown as 7, and 7.4 / 1.5 = 4.9, shown as
    // 5.
    Assert.Equal("0 m/s", Text("Climb"));
    Do("wait 1");
    // 10 m up and 7.4 m/s (26.7 km/h) faster in the 1.5 s between the fixes.
    Assert.Equal(("7 m/s", "5 m/s²   Limit"), (Text("Climb"), Text("Acceleration")));
  }

  [Fact]
  public void HudCubeMirrorsHudsPivotWithAnAnimation()
  {
    Do("key Menu", "wait 2.5", "tap HUD Cube");
    Assert.InRange(At("Huds Pivot").localScale.x, -0.99f, 0.99f);
    Do("wait 2.2");
    Assert.Equal(-1f, At("Huds Pivot").localScale.x);
    Assert.Equal(-2f, At("altHUD").position.x, 0.001f);
  }

  [Fact]
  public void GaugesGrowInWithGpsAndTheLeanGaugeAfter3s()
  {
    Do("wait 2.9");
    Assert.Equal(Vector3.zero, At("Bend Angle").localScale);
    Do("wait 2.2");
    Assert.Equal((0.18f, 2.36f, 0.11f, 0.15f), (At("Compass").localScale.x, At("CompassHUD").localScale.y, At("AltimeterBG").localScale.z, At("Bend Angle").localScale.x));
  }

  [Fact]
  public void SpeedTapeScrollsTowardTheSpeedAndRelabels()
  {
    Do("wait 1", "fix 0 0 0", "wait 1", "fix 0.001 0 0", "wait 1");
    // Rising marks that pass 7 wrap to one unit below the lowest, so the tape stays whole.
    var marks = Enumerable.Range(0, 16).Select(i => At("long" + i).localPosition.y).OrderBy(y => y).ToArray();
    Assert.All(marks.Skip(1).Zip(marks, (upper, lower) => upper - lower), gap => Assert.InRange(gap, 0.5f, 1.5f));
    Assert.InRange(marks[15], 6f, 7f);
    Assert.NotEqual(7f, At("long0").localPosition.y);
    // At sea level the fixes give 400.3 km/h. Each checked label stays between 0.01 and that speed
    // over 50.
    Assert.All(new[] { "long3 Label", "long8 Label", "long13 Label" }, label => Assert.InRange(float.Parse(Text(label)), 0.01f, 400.3f / 50f));
  }

  [Fact]
  public void GlobeMarkerSitsAtTheFixOnARadius5Sphere()
  {
    Do("wait 1", "fix 52 21 0", "wait 0.1");
    var marker = At("Marker").localPosition;
    // These are 5 × (-cos 52° cos 21°, sin 52°, -cos 52° sin 21°). That gives 5 × 0.788 = 3.940
    // up, and the 3.078 across splits at 21° into 2.874 and 1.103.
    Assert.Equal((-2.874f, 3.940f, -1.103f), ((float)Math.Round(marker.x, 3), (float)Math.Round(marker.y, 3), (float)Math.Round(marker.z, 3)));
  }
}
