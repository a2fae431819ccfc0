using System;
using UnityEngine;

// The engine's part: builds the menu scene, then presses the button named on each line typed, until
// an empty line, the end of input, a quit or the end of the menu scene.
MenuScene.Build();
Console.WriteLine(MenuScene.Describe());
string line;
while (!Application.hasQuit && UIManager.Instance && !string.IsNullOrEmpty(line = Console.ReadLine()))
{
    MenuScene.Press(line.Trim());
    Console.WriteLine(MenuScene.Describe());
}
