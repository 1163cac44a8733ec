using UnityEngine;

// One test a transform helper, on the objects of the full scene that follow the dashboard.
public class HelperTests : Play
{
  public HelperTests() => Load("full");

  static T On<T>(string name) where T : Component => (T)Scene.objects[name].GetComponent(typeof(T));

  [Fact]
  public void ConstrainTranslateCopiesRotationAndLocalPositionAsItsFlagsSay()
  {
    Do("heading 90 100", "wait 4");
    Assert.Equal(100f, At("Compass Copy").eulerAngles.y, 0.01f);
    // Turned the other way round, it takes the target's whole rotation at once.
    At("Compass Copy").rotation = Quaternion.Euler(0f, 250f, 0f);
    Do("wait 0.02");
    Assert.Equal(100f, At("Compass Copy").eulerAngles.y, 0.01f);
    At("Compass Pivot").localPosition = new Vector3(1f, 2f, 3f);
    Do("wait 0.1");
    Assert.Equal((1f, 2f, 3f), (At("Compass Copy").position.x, At("Compass Copy").position.y, At("Compass Copy").position.z));
    var constrain = On<Constrain_translate>("Compass Copy");
    constrain.Position = false;
    constrain.PosY = false;
    At("Compass Pivot").localPosition = new Vector3(4f, 5f, 6f);
    Do("wait 0.1");
    Assert.Equal((4f, 2f, 6f), (At("Compass Copy").position.x, At("Compass Copy").position.y, At("Compass Copy").position.z));
  }

  [Fact]
  public void FollowTransformFollowsAndFacesAwayFromItsRotationTarget()
  {
    Do("tilt 0.2", "wait 3");
    Assert.Equal((-3.5f, -1f, 18f), (At("Lean HUD").position.x, At("Lean HUD").position.y, (float)Math.Round(At("Lean HUD").eulerAngles.y, 2)));
    // An unchecked axis keeps its angle, offset or not; under a turned parent the angles stay the target's.
    var follow = On<FollowTransform>("Lean HUD");
    follow.rotation.X = false;
    follow.rotation.XOffset = 10f;
    At("Lean HUD").parent = At("Compass Pivot");
    Do("heading 90 100", "wait 4");
    Assert.Equal((0f, 18f), ((float)Math.Round(At("Lean HUD").eulerAngles.x, 2), (float)Math.Round(At("Lean HUD").eulerAngles.y, 2)));
    follow.rotation.target = At("Compass Copy");
    Do("wait 0.1");
    var away = (At("Lean HUD").position - At("Compass Copy").position).normalized;
    var forward = At("Lean HUD").rotation * Vector3.forward;
    Assert.Equal(0f, (forward - away).magnitude, 0.001f);
  }

  [Fact]
  public void MirrorRotationNegatesTheTargetsAngleAndAddsTheOffset()
  {
    On<MirrorRotation>("CompassHUD").offset = new Vector3(0f, 10f, 0f);
    Do("heading 90 100", "wait 4");
    Assert.Equal(270f, At("CompassHUD").localEulerAngles.y, 0.01f);
  }
}
