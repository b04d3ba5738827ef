using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world with the host's scenes registered.</summary>
public static class World
{
	public static void Start(string serverUrl = "http://127.0.0.1:9")
	{
		Engine.Reset();
		typeof(PurchaseManager).GetField("OnPurchaseNonConsumable", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Scenes.Register(serverUrl);
	}

	public static GameObject Find(string name)
	{
		return Engine.Objects.First(g => g.name == name);
	}

	public static T Find<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	/// <summary>
	/// A room scene as the entry screen leaves it: GameData, AdsController, and a server connector
	/// that is never started, holding the given player data.
	/// </summary>
	public static void LoadRoom(int number, params string[] playerData)
	{
		Start();
		Scenes.Make<GameData>("GameData");
		ServerConnector server = Scenes.Make<ServerConnector>("ServerConnector");
		server.enabled = false;
		foreach (string pair in new[] { "is iap 1=0", "is iap 2=0", "is iap 3=0", "is skill 1=0", "is skill 2=0" }.Concat(playerData))
		{
			server.PlayerData[pair.Split('=')[0]] = pair.Split('=')[1];
		}
		Scenes.Make<AdsController>("AdsController");
		GameData.This.SelectedRoom = number;
		SceneManager.LoadScene("Room " + number);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// The stand-in server on a free loopback port, and the "Entry" scene loaded from it until the
	/// waiting screen has gone.
	/// </summary>
	public static GameServer StartEntry()
	{
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		GameServer server = new GameServer(port);
		server.Start();
		Start(server.Url);
		SceneManager.LoadScene("Entry");
		Engine.Frame();
		GameObject waiting = Find("Canvas Waiting");
		RunUntil(() => !waiting.activeSelf);
		return server;
	}

	/// <summary>
	/// An object of the room that the host's builder leaves out, set up before it wakes, as a scene
	/// file would.
	/// </summary>
	public static T Place<T>(string name, Action<T> setup = null) where T : Component
	{
		GameObject go = Scenes.Make(name, null, false);
		T component = go.AddComponent<T>();
		setup?.Invoke(component);
		go.SetActive(true);
		return component;
	}

	/// <summary>What physics reports when another body hits target.</summary>
	public static void Hit(Component target, GameObject other)
	{
		target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
	}

	/// <summary>Runs frames until the condition holds, for at most the given real seconds.</summary>
	public static void RunUntil(Func<bool> condition, double seconds = 10)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!condition())
		{
			Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
			Engine.Frame();
			System.Threading.Thread.Sleep(1);
		}
	}
}
