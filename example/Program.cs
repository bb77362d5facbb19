using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: registers the game's scenes, loads the menu and plays it from typed lines.
public static class Program
{
	// Random is seeded once, so a run with the same keys lays the same rows.
	public const int Seed = 7;

	public static void Main()
	{
		bool quit = false;
		Start();
		Application.quitting += () => quit = true;
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			Play(line);
		}
	}

	public static void Start()
	{
		UnityEngine.Random.InitState(Seed);
		SceneManager.AddScene("Menu", Scenes.Menu);
		SceneManager.AddScene("Game", Scenes.Game);
		SceneManager.LoadScene("Menu");
		Engine.Step();
	}

	// A KeyCode name presses that key for one frame, "wait 1.5" runs frames for 1.5 s, and
	// "<slider name> <value>" moves that slider.
	public static void Play(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float value = 0;
		if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			if (words[0] == "wait")
			{
				Engine.Run(value);
				return;
			}
			foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
			{
				if (slider.name == words[0])
				{
					slider.value = value;
					return;
				}
			}
		}
		else if (words.Length == 1 && Enum.TryParse(words[0], out KeyCode key))
		{
			Input.Press(key);
			Engine.Step();
			return;
		}
		if (words.Length > 0)
		{
			Console.WriteLine("Unknown input: " + line);
		}
	}
}
