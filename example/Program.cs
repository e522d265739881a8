// The start: builds the scene, wakes it and plays typed commands, one a line, printing the screen
// after each. Arguments "Component.field=value" set inspector values first.
using System;

var player = new Player("prefs.txt", args);
Console.WriteLine(player.Screen());
string line;
while (!player.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim() == "")
    {
        continue;
    }

    Console.WriteLine("> " + line);
    try
    {
        player.Do(line);
    }
    catch (Exception e)
    {
        // As Unity's console does, the error is logged and the game goes on.
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }

    if (!player.quit)
    {
        Console.WriteLine(player.Screen());
    }
}
