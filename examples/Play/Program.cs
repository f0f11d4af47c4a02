// The start: loads a scene (logo unless one is named) and reads commands, one a line, until the
// input ends: wait N, click NAME, click X Y, show, seed N.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

Scenes.Register();
string scene = args.Length > 0 ? args[0] : "logo";
try
{
	Engine.LoadScene(scene);
}
catch (KeyNotFoundException)
{
	Console.Error.WriteLine("no scene " + scene + ": logo, title, lsel, stest, gamei .. gamevii");
	return 1;
}
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0) continue;
	try
	{
		switch (w[0])
		{
			case "wait":
				for (int n = int.Parse(w[1]); n > 0; n--) Engine.Frame();
				break;
			case "click" when w.Length == 3:
				Scenes.Click(new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)));
				break;
			case "click":
				if (!Scenes.Click(w[1])) Console.WriteLine("no active object " + w[1]);
				break;
			case "show":
				Scenes.Show();
				break;
			case "seed":
				UnityEngine.Random.InitState(int.Parse(w[1]));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
	{
		Console.WriteLine("bad command: " + line);
	}
}
return 0;
