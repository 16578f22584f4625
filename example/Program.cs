using System;
using System.IO;
using UnityEngine;

var host = new Host(Path.Combine(Environment.CurrentDirectory, "saves", "data"));
string line;
// Stops at end of input or at a line reading quit, with surrounding spaces ignored.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Console.Write(host.Run(line));
    if (EngineHost.QuitRequested) break;
}
