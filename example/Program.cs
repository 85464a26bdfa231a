// Starts the game from its main menu and reads the host's commands, one a line, until quit.
// Saved values are kept in playerprefs.txt between runs.
using System;
using UnityEngine;

PlayerPrefs.FilePath = "playerprefs.txt";
Host host = new Host();
string line;
while (!host.Quit && (line = Console.ReadLine()) != null)
{
    host.Run(line);
}
PlayerPrefs.Save();
