// The start: plays the engine's part for the scripts in src/. Starts in Intro, or in the scene
// named as the first argument, then reads one command a line until the input ends or the game quits.
using System;
using UnityEngine;

Game.Start(args.Length > 0 ? args[0] : "Intro");
string line;
while (!StandIn.QuitRequested && (line = Console.ReadLine()) != null)
{
    Game.Command(line);
}
