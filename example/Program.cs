using UnityEngine;

// Plays the scene of the full or the limited dashboard and feeds it the phone's input, one command
// a line from standard input, until the input ends or the scripts quit.
if (args.Length != 1 || (args[0] != "full" && args[0] != "limited"))
{
  Console.Error.WriteLine("usage: dotnet run --project example -- full|limited < example/full.txt");
  return 2;
}
Scene.Load(args[0], Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
string line;
while (!Host.quit && (line = Console.ReadLine()) != null) Phone.Do(line);
return 0;
