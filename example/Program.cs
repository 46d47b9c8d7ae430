// The host's part, which Unity does for the game: registers the scenes, loads the menu, then applies one
// typed command a line and runs a frame. A command is a script's public method (as its button would
// call it), a key's name, or a number of seconds to run. After each it prints the scene, health, cash
// and score, the objects switched on (+) or off (-), and what the GUI drew.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scenes.Register();
Engine.Load("MainMenu");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	line = line.Trim();
	var objects = Engine.objects;
	var before = objects.ToDictionary(o => o, o => o.activeInHierarchy);
	if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) Engine.Run(seconds);
	else
	{
		if (Enum.TryParse(line, out KeyCode key)) Engine.Press(key);
		else if (!Engine.Send(line)) Console.WriteLine("no script in this scene has " + line);
		Engine.Frame();
	}
	var changes = new List<string>();
	if (objects == Engine.objects) // no scene was loaded over them
	{
		foreach (var o in before.Keys.Union(objects))
		{
			before.TryGetValue(o, out var was);
			bool on = objects.Contains(o) && o.activeInHierarchy;
			if (was != on) changes.Add((on ? "+" : "-") + o.name);
		}
	}
	Console.WriteLine(Engine.scene + " health=" + health.s + " cash=" + PlayerPrefs.GetInt("TotalCash") + " score=" + GUIController.myScore
		+ string.Concat(changes.Select(c => " " + c)) + " drew: " + string.Join(", ", Engine.drawn.Select(d => d.what)));
}
