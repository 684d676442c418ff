// The start: loads the scene named by the first argument (0, the game; 1, the older game), then
// plays it from the lines typed on standard input, printing the screen after each.
using UnityEngine;

Scenes.Register();
Application.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 0);
Engine.Frame();
System.Console.Write(Scenes.Screen());
string line;
while (!Engine.HasQuit && (line = System.Console.ReadLine()) != null)
{
    if (line.Trim() == "")
        continue;
    var refusal = Scenes.Input(line.Trim());
    System.Console.Write(refusal != null ? refusal + "\n" : "\n" + Scenes.Screen());
}
