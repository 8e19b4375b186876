// Starts the game: builds the scene, then plays a typed line at a time until input ends or Esc quits.
using System;
using UnityEngine;

Host.Build();
string line;
// Esc clears isPlaying, so its screen prints and then the loop ends.
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
    Host.Do(line);
    Console.Write(Host.Screen());
}
