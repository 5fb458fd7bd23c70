// The engine's part: one scene built from the scripts, then frames driven by typed input.
using System.Globalization;
using UnityEngine;

// The scene is built once; every later input line only drives frames in it.
Scene.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
	var frames = 1;
	// Keys are cleared for each input line, so a typed key is held only for that line's frames,
	// while axes keep their last value across lines.
	Input.keys.Clear();
	if (line.StartsWith("click "))
	{
		// The text after "click " becomes GUI.click. Engine.Frame clears it after the first frame,
		// so only that frame's buttons can take it.
		GUI.click = line[6..];
	}
	else
	{
		foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			// "Vertical=1" sets an axis, a whole number sets the frame count, and anything else is
			// a held key. "a=b=c" splits in three, so it counts as a key.
			if (word.Split('=') is [var axis, var value])
			{
				// The invariant culture makes "0.5" parse the same under any locale.
				Input.axes[axis] = float.Parse(value, CultureInfo.InvariantCulture);
			}
			else if (int.TryParse(word, out var count))
			{
				frames = count;
			}
			else
			{
				Input.keys.Add(word);
			}
		}
	}
	Engine.Frame(frames);
	Console.WriteLine("gui: " + string.Join(" | ", GUI.drawn));
	Console.WriteLine("level: " + Application.level);
	foreach (var g in GameObject.scene)
	{
		Console.WriteLine($"{g.name} {g.transform.position} {g.transform.forward}");
	}
}

public static class Scene
{
	public static void Build()
	{
		var logo = new GameObject("logo");
		logo.AddComponent<splashscreen>().guiObject = logo.AddComponent<GUITexture>();
		new GameObject("sun").AddComponent<SunRotation>().speed = 2;
		var shuttle = new GameObject("shuttle").transform;
		shuttle.position = new Vector3(0, 0, -5);
		var astronaut = new GameObject("astronaut");
		astronaut.AddComponent<Rigidbody>();
		var flight = astronaut.AddComponent<fly>();
		flight.speed = 1;
		flight.shuttle = shuttle;
		flight.maxDistance = 20;
		astronaut.AddComponent<teleport>();
		new GameObject("camera").AddComponent<Rotate>().cam = astronaut.transform;
		var wall = new GameObject("wall");
		wall.AddComponent<BoxCollider>().size = new Vector3(10, 10, 1);
		wall.transform.position = new Vector3(0, 0, 16.5f);
		var player = new GameObject("player");
		player.AddComponent<network_view>();
		// Once out of the scene list, the player is neither printed nor sent messages; it is kept
		// only as the lobby's playerPrefab.
		GameObject.scene.Remove(player);
		var lobby = new GameObject("lobby").AddComponent<networking>();
		lobby.playerPrefab = player;
		lobby.spawnObject = shuttle;
	}
}
