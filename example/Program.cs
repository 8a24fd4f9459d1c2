// Starts Linia with the engine stand-in and plays the input lines of standard input (see README.md).
using System;
using UnityEngine;

Engine.Reset();
DemoScene.Start();
string line;
while ((line = Console.ReadLine()) != null) {
    DemoScene.Play(line);
}
Engine.Run(1);
