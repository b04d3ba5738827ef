// The host: does the engine's part. It registers the game's scenes, loads "Entry" and runs frames in
// real time; typed lines on standard input play it, as touches and physics would. PlayerPrefs are
// kept in playerprefs.txt in the directory it is started from, as a phone keeps them.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length < 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project examples/Host -- <server url>");
			return 2;
		}
		Engine.KeepPlayerPrefsIn("playerprefs.txt");
		Scenes.Register(args[0]);
		SceneManager.LoadScene("Entry");

		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Run(2f);
		PrintScreen();
		while (!Engine.QuitRequested && !lines.IsCompleted)
		{
			if (lines.TryTake(out string line, (int)(Engine.FrameTime * 1000)))
			{
				Console.WriteLine("> " + line);
				string error = Follow(line.Trim());
				if (error != null)
				{
					Console.WriteLine(error);
					continue;
				}
				Run(1f);
				if (!Engine.QuitRequested) PrintScreen();
			}
			else
			{
				Engine.Frame();
			}
		}
		if (Engine.QuitRequested) Console.WriteLine("The game quit.");
		return 0;
	}

	/// <summary>Frames for that many seconds, in real time, so that server answers arrive.</summary>
	private static void Run(float seconds)
	{
		Stopwatch watch = Stopwatch.StartNew();
		for (int frame = 1; frame <= Math.Round(seconds / Engine.FrameTime) && !Engine.QuitRequested; frame++)
		{
			Engine.Frame();
			int ahead = (int)(frame * Engine.FrameTime * 1000 - watch.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
		}
	}

	/// <summary>Does what the line says, or returns why it cannot.</summary>
	private static string Follow(string line)
	{
		string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "An empty line: nothing to do.";
		string argument = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
			case "wait":
				if (!float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds) || seconds < 0f) return "wait needs a number of seconds.";
				Run(seconds);
				return null;
			case "key":
				if (!Enum.TryParse(argument, out KeyCode key) || key == KeyCode.None) return "No such key: " + argument + ".";
				Engine.ReleaseKey(key);
				return null;
			case "touch":
			case "stomp":
				GameObject target = Engine.Objects.FirstOrDefault(g => g.name == argument && g.activeInHierarchy);
				if (target == null) return "No active object named '" + argument + "'.";
				if (words[0] == "touch") Scenes.Touch(target);
				else Scenes.Stomp(target);
				return null;
			case "press":
				return Press(argument);
		}
		return "Not understood: write press, key, touch, stomp or wait.";
	}

	/// <summary>The event system's click: the active button of that name, only when it is interactable and not covered.</summary>
	private static string Press(string name)
	{
		Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
		if (button == null) return "No active button named '" + name + "'.";
		if (!button.interactable) return "'" + name + "' is not interactable.";
		GameObject cover = CoveredBy(button.gameObject);
		if (cover != null) return "'" + name + "' is covered by '" + cover.name + "'.";
		try
		{
			button.onClick.Invoke();
		}
		catch (Exception e)
		{
			return name + " failed: " + e.Message;
		}
		return null;
	}

	/// <summary>
	/// What is drawn over go and takes its taps: an active canvas, or a panel with a background image,
	/// made after go or one of its parents under the same parent.
	/// </summary>
	private static GameObject CoveredBy(GameObject go)
	{
		GameObject[] objects = Engine.Objects.ToArray();
		for (Transform part = go.transform; part != null; part = part.parent)
		{
			GameObject cover = objects.Skip(Array.IndexOf(objects, part.gameObject) + 1).FirstOrDefault(g => g.transform.parent == part.parent && g.activeInHierarchy
				&& (g.name.StartsWith("Canvas") || g.name.StartsWith("Panel") && g.GetComponent<Image>() != null));
			if (cover != null) return cover;
		}
		return null;
	}

	/// <summary>
	/// Each active canvas or panel by name, each active text as name: text, each active button in
	/// angle brackets with its sprite (marked when not interactable or covered), each active star as
	/// lit or not.
	/// </summary>
	private static void PrintScreen()
	{
		Console.WriteLine("== " + SceneManager.GetActiveScene().name + " ==");
		foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy))
		{
			Text text = go.GetComponent<Text>();
			Button button = go.GetComponent<Button>();
			Image image = go.GetComponent<Image>();
			if (text != null) Console.WriteLine("  " + go.name + ": " + text.text);
			else if (button != null) Console.WriteLine("  <" + go.name + ">" + (image.sprite == null ? "" : " " + image.sprite.name) + (button.interactable ? "" : " not interactable") + (CoveredBy(go) == null ? "" : " covered"));
			else if (image != null && go.name.StartsWith("Star")) Console.WriteLine("  " + go.name + ": " + (image.color.Equals(Scenes.StarComplete) ? "lit" : "not lit"));
			else if (go.name.StartsWith("Canvas") || go.name.StartsWith("Panel")) Console.WriteLine("[" + go.name + "]");
		}
	}
}
