// The host's part: creates the Game object, then runs one frame for each line read from
// standard input until the input ends. A line holds space-separated tokens: a KeyCode name is a
// key held in that frame (W, LeftShift, Mouse0, JoystickButton0...), mouse=X,Y moves the mouse,
// and NAME=VALUE sets the axis NAME for that frame (ScrollWheelV=1 scrolls up).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Feedback mail goes to this machine, not to the game's mail server.
GConfig.I.mailServer = "localhost";
new GameObject("Game").AddComponent<Game>();

HashSet<string> axesSet = new HashSet<string>();
string line;
while ((line = Console.ReadLine()) != null)
{
    List<KeyCode> keys = new List<KeyCode>();
    HashSet<string> axes = new HashSet<string>();
    foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        string[] pair = token.Split('=');
        if (pair.Length == 1)
        {
            keys.Add(Enum.Parse<KeyCode>(token));
        }
        else if (pair[0] == "mouse")
        {
            string[] xy = pair[1].Split(',');
            Input.SetMousePosition(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0f));
        }
        else
        {
            Input.SetAxis(pair[0], float.Parse(pair[1], CultureInfo.InvariantCulture));
            axes.Add(pair[0]);
        }
    }
    foreach (string axis in axesSet)
    {
        if (!axes.Contains(axis))
            Input.SetAxis(axis, 0f);
    }
    axesSet = axes;
    Input.SetHeldKeys(keys);
    Host.RunFrame();
}
