// Stand-in for the game's server, which cannot be had here. It answers the thirteen requests of
// src/ServerConnector.cs on http://127.0.0.1:PORT/<controller>/<request>, keeps one record per
// device id in memory, and computes every answer from that record and the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public class GameServer : IDisposable
{
	private class Device
	{
		public readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public DateTime lastDailyUpdate = DateTime.MinValue;
	}

	/// <summary>What a new device starts with; the daily gifts start again from these each day.</summary>
	private static readonly (string key, int value)[] StartingValues =
	{
		("award blue allow", 3), ("award blue daily allow", 3), ("award red daily allow", 1),
		("blue coins", 100), ("red coins", 10), ("last opened level", 0),
		("is skill 1", 0), ("is skill 2", 0), ("cost skill 1", 150), ("cost skill 2", 30),
		("is iap 1", 0), ("is iap 2", 0), ("is iap 3", 0)
	};

	private static readonly string[] DailyKeys = { "award blue allow", "award blue daily allow", "award red daily allow" };

	private readonly HttpListener _listener = new HttpListener();
	private readonly Dictionary<string, string> _sessions = new Dictionary<string, string>();
	private readonly Dictionary<string, Device> _devices = new Dictionary<string, Device>();
	private readonly object _lock = new object();

	public string Url { get; }

	public GameServer(int port)
	{
		Url = "http://127.0.0.1:" + port;
		_listener.Prefixes.Add(Url + "/");
	}

	public static int Main(string[] args)
	{
		if (args.Length < 1 || !int.TryParse(args[0], out int port))
		{
			Console.Error.WriteLine("usage: GameServer <port>");
			return 2;
		}
		using (GameServer server = new GameServer(port))
		{
			server.Start();
			Console.WriteLine("Game server stand-in listening on " + server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
		return 0;
	}

	public void Start()
	{
		_listener.Start();
		new Thread(_Serve) { IsBackground = true }.Start();
	}

	public void Dispose()
	{
		_listener.Close();
	}

	private void _Serve()
	{
		while (_listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = _listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			int status = 200;
			string answer;
			try
			{
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				lock (_lock)
				{
					answer = Answer(context.Request.Url.Segments.Last(), body);
				}
			}
			catch (Exception e)
			{
				status = 400;
				answer = e.Message;
			}
			byte[] bytes = Encoding.ASCII.GetBytes(answer);
			context.Response.StatusCode = status;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	/// <summary>The answer to one request, from the device's record and the request's values.</summary>
	private string Answer(string request, string body)
	{
		if (request == "get-connection-key")
		{
			string connectionKey = NewKey();
			_sessions[connectionKey] = null;
			return connectionKey;
		}

		// Values are raw base64: split on '&' and the first '=', with no URL decoding.
		Dictionary<string, string> form = body.Split('&').Where(p => p.Contains('=')).ToDictionary(p => p.Substring(0, p.IndexOf('=')), p => p.Substring(p.IndexOf('=') + 1));
		string connection = form["connectionKey"];
		if (!_sessions.ContainsKey(connection)) throw new InvalidOperationException("unknown connection key");
		string deviceId = Decrypter.Decrypt(form["deviceId"], connection);
		if (!_devices.TryGetValue(deviceId, out Device device))
		{
			device = new Device();
			foreach (var (key, value) in StartingValues) device.values[key] = value;
			_devices[deviceId] = device;
		}

		if (request == "get-session-key")
		{
			_sessions[connection] = NewKey();
			return Encrypter.Encrypt("session:" + _sessions[connection], connection);
		}
		string session = _sessions[connection] ?? throw new InvalidOperationException("no session key");
		Dictionary<string, int> v = device.values;

		switch (request)
		{
			case "daily-update":
				if (device.lastDailyUpdate == DateTime.UtcNow.Date) return "gifts unchanged";
				device.lastDailyUpdate = DateTime.UtcNow.Date;
				foreach (var (key, value) in StartingValues.Where(s => DailyKeys.Contains(s.key))) v[key] = value;
				return "gifts renewed";

			case "get-player-data":
				return Encrypter.Encrypt("server date:" + Now() + "|" + Pairs(device), session);

			case "minute-notify":
				return Encrypter.Encrypt(Now().ToString(), session);

			case "watch-video":
				return Result(device, session, Take(v, "award blue allow", 1) && Give(v, "blue coins", 50));

			case "watch-video-daily":
				int gift = v["award blue daily allow"] == 3 ? 100 : v["award blue daily allow"] == 2 ? 150 : 200;
				return Result(device, session, Take(v, "award blue daily allow", 1) && Give(v, "blue coins", gift));

			case "red-coins-daily":
				return Result(device, session, Take(v, "award red daily allow", 1) && Give(v, "red coins", 20));

			case "activate-jump":
				return Result(device, session, v["is skill 1"] == 0 && Take(v, "blue coins", v["cost skill 1"]) && Give(v, "is skill 1", 1));

			case "activate-invisible":
				return Result(device, session, v["is skill 2"] == 0 && Take(v, "red coins", v["cost skill 2"]) && Give(v, "is skill 2", 1));

			case "iap":
				int pack = Value(form, "iapNumber", session);
				bool known = pack >= 1 && pack <= 3;
				if (known) v["is iap " + pack] = 1;
				return Result(device, session, known);

			case "get-level-award":
			case "double-level-award":
				int blue = Value(form, "blueReward", session);
				int red = Value(form, "redReward", session);
				v["blue coins"] += blue;
				v["red coins"] += red;
				int times = 1;
				if (request == "get-level-award") v["last opened level"] = Math.Max(v["last opened level"], Value(form, "nextLevel", session));
				else times = 2;
				return Encrypter.Encrypt("result:1|blue reward:" + blue * times + "|red reward:" + red * times + "|" + Pairs(device), session);
		}
		throw new InvalidOperationException("unknown request " + request);
	}

	private static string NewKey()
	{
		return RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", 40);
	}

	private static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	private static int Value(Dictionary<string, string> form, string name, string session)
	{
		return int.Parse(Decrypter.Decrypt(form[name], session));
	}

	private static bool Take(Dictionary<string, int> values, string key, int amount)
	{
		if (values[key] < amount) return false;
		values[key] -= amount;
		return true;
	}

	private static bool Give(Dictionary<string, int> values, string key, int amount)
	{
		values[key] += amount;
		return true;
	}

	private static string Pairs(Device device)
	{
		return string.Join("|", device.values.Select(p => p.Key + ":" + p.Value));
	}

	private static string Result(Device device, string session, bool done)
	{
		return Encrypter.Encrypt("result:" + (done ? 1 : 0) + "|" + Pairs(device), session);
	}
}
