// The host: does the engine's part. It registers the game's scenes, loads "Entry" and runs frames in
// real time; typed lines on standard input play it, as touches and physics would.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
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
		}
		return Press(words[0], argument);
	}

	/// <summary>A button press: Component.Method [argument] on the active component of that type.</summary>
	private static string Press(string target, string argument)
	{
		string[] parts = target.Split('.');
		if (parts.Length != 2) return "Not understood: write Component.Method [argument], key, touch, stomp or wait.";
		MonoBehaviour component = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == parts[0]);
		if (component == null) return "No active " + parts[0] + " on the screen.";
		MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
		if (method == null) return parts[0] + " has no public " + parts[1] + (argument == null ? " without" : " with one") + " argument.";
		try
		{
			object[] values = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
			method.Invoke(component, values);
		}
		catch (FormatException)
		{
			return "'" + argument + "' is not a " + method.GetParameters()[0].ParameterType.Name + ".";
		}
		catch (TargetInvocationException e)
		{
			return parts[1] + " failed: " + e.InnerException.Message;
		}
		return null;
	}

	/// <summary>Each active canvas or panel by name, and each active text as name: text.</summary>
	private static void PrintScreen()
	{
		Console.WriteLine("== " + SceneManager.GetActiveScene().name + " ==");
		foreach (GameObject go in Engine.Objects.Where(g => g.activeInHierarchy))
		{
			Text text = go.GetComponent<Text>();
			if (text != null) Console.WriteLine("  " + go.name + ": " + text.text);
			else if (go.name.StartsWith("Canvas") || go.name.StartsWith("Panel")) Console.WriteLine("[" + go.name + "]");
		}
	}
}
