using System.Globalization;
using UnityEngine;

// The tests share the engine stand-in's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh scene of the example with its own PlayerPrefs file, and feeds it the
// phone's input through the example's own commands.
public abstract class Play : IDisposable
{
  readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
  readonly StringWriter said = new StringWriter();
  readonly CultureInfo culture = CultureInfo.CurrentUICulture;

  protected Play()
  {
    Phone.output = said;
  }

  protected string Said => said.ToString();

  protected void Load(string variant) => Scene.Load(variant, prefs);

  protected static void Do(params string[] lines)
  {
    foreach (var line in lines) Phone.Do(line);
  }

  protected static string Text(string name) => Scene.Text(name).text;

  protected static Transform At(string name) => Scene.objects[name].transform;

  protected static T Controller<T>() where T : Component => (T)Camera.main.GetComponent(typeof(T));

  public void Dispose()
  {
    Phone.output = Console.Out;
    CultureInfo.CurrentUICulture = culture;
    File.Delete(prefs);
  }
}
