/*
 * Talks to a remote game server over HTTP and keeps the player data and server time it returns.
 * After Start, a fixed chain runs: a GET for a connection key, then POSTs for a session key, a
 * daily update and the player data. Each completion handler starts the next request and raises
 * loadingDataStep from 1 to 4. Every request pairs a builder (a wrapper or a public API_ method)
 * with a _PostRequest_End_ callback, which reads the body through _EndRequest and then calls a
 * _Complete or failure handler. Those handlers decrypt the reply, split it into '|'-separated
 * "key:value" pairs, update the shared _playerData and notify UI or room objects. Once player data
 * is parsed, Update starts a repeating minute notify that refreshes Time.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chosen by GameData in _Init and sent to the server as the text "ANDROID" or "IOS".
/// </summary>
public enum PLATFORM { ANDROID, IPHONE };

/// <summary>
/// Picks which end callback a begin method attaches. Only GET_CONNECTION_KEY goes through
/// _GetRequest_Begin; each of the other twelve values has a case in _PostRequest_Begin.
/// </summary>
public enum SERVER_REQUEST
{
	GET_CONNECTION_KEY,
	GET_SESSION_KEY,
	DAILY_UPDATE,
	GET_PLAYER_DATA,
	MINUTE_NOTIFY,

	WATCH_VIDEO,
	WATCH_VIDEO_DAILY,
	RED_COINS_DAILY,
	GET_LEVEL_AWARD,
	DOUBLE_LEVEL_AWARD,

	ACTIVATE_JUMP,
	ACTIVATE_INVISIBLE,
	IAP
}

public class ServerConnector : MonoBehaviour
{
	/// <summary>
	/// The single live instance, set by the first Awake and exposed through This.
	/// </summary>
	private static ServerConnector _this;

	/// <summary>
	/// Path segment that _Init inserts between the server base address and each endpoint name.
	/// </summary>
	[SerializeField] private string _serverController = "melvazo-analytics";
	/// <summary>
	/// Market value sent, encrypted, only in the session key request.
	/// </summary>
	[SerializeField] private string _market;

	/// <summary>
	/// Holds only the base address until _Init runs, then base + "/" + controller + "/", which
	/// every endpoint URL extends.
	/// </summary>
	[SerializeField] private string _serverUrl = "https://game-server.example";
	/// <summary>
	/// Most recent request created. Callbacks take their own request from AsyncState, so a newer
	/// request replacing this field does not disturb one still in flight.
	/// </summary>
	private HttpWebRequest _httpWebRequest;

	/// <summary>
	/// Raised once player data is parsed; the next Update consumes it so the repeating minute
	/// notify is started only once.
	/// </summary>
	private bool _isAllowStartRepeatingFunctions;

	/// <summary>
	/// Raw minute notify reply, replaced by its decrypted text in _CompleteMinuteNotify.
	/// </summary>
	private string _timeString;
	/// <summary>
	/// Server time parsed from "server date" or the minute notify reply; 0 until then or when the
	/// server sends an empty value.
	/// </summary>
	private double _time;
	/// <summary>
	/// Filled with Add by the player data reply. Later replies only overwrite keys already present
	/// here and ignore new ones.
	/// </summary>
	private Dictionary<string, string> _playerData = new Dictionary<string, string>();

	/// <summary>
	/// Set true once _time holds the first server time from player data.
	/// </summary>
	[HideInInspector] public bool isAllowGetTime;
	/// <summary>
	/// Loading progress for other code to read: 1 after the connection key, 2 after the session
	/// key, 3 after the daily update, 4 after the player data. On failure it stays at the last step
	/// reached.
	/// </summary>
	[HideInInspector] public int loadingDataStep;

	/// <summary>
	/// Endpoint URLs, all built by _Init from _serverUrl; they are null until Start has run.
	/// </summary>
	private string _getConnectionKeyUrl;
	private string _getSessionKeyUrl;
	private string _dailyUpdateUrl;
	private string _getPlayerDataUrl;
	private string _minuteNotifyUrl;

	private string _watchVideoUrl;
	private string _watchVideoDailyUrl;
	private string _redCoinsDailyUrl;
	private string _getLevelAwardUrl;
	private string _doubleLevelAwardUrl;
	private string _activateJumpUrl;
	private string _activateInvisibleUrl;
	private string _iapUrl;

	/// <summary>
	/// Device details captured once in _Init and resent, encrypted, in the request bodies.
	/// </summary>
	public struct StaticData
	{
		public string deviceModel;
		public string deviceId;
		public string platform;
		public string language;
		public string market;

		public StaticData(string deviceModel, string deviceId, string platform, string language, string market)
		{
			this.deviceModel = deviceModel;
			this.deviceId = deviceId;
			this.platform = platform;
			this.language = language;
			this.market = market;
		}
	}
	private StaticData _staticData;

	/// <summary>
	/// Raw body of the GET reply. It is sent unencrypted as the connectionKey field of every POST
	/// and is the key used to encrypt the device fields.
	/// </summary>
	private string _connectionKey;
	/// <summary>
	/// First holds the encrypted session key reply, then only the part after its first ':'. It is
	/// the key for decrypting later replies and for encrypting numeric arguments.
	/// </summary>
	private string _sessionKey;

	/// <summary>
	/// Each field receives the raw reply of its request. All except _dailyUpdateResult are then
	/// replaced by their decrypted text.
	/// </summary>
	private string _dailyUpdateResult;
	private string _watchVideoResult;
	private string _watchVideoDailyResult;
	private string _redCoinsDailyResult;
	private string _getLevelAwardResult;
	private string _doubleLevelAwardResult;
	private string _activateJumpResult;
	private string _activateInvisibleResult;
	private string _iapResult;

	private string _playerDataString;


	public struct PostData
	{
		public string name;
		public string value;

		public PostData(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		/// <summary>
		/// Joins fields into a form body: index 0 gets no separator, later ones a leading '&amp;'.
		/// For example, ("a","1") at 0 and ("b","2") at 1 concatenate to "a=1&amp;b=2". Values are
		/// used as given.
		/// </summary>
		public string ToString(int index)
		{
			string separatorString = (index == 0) ? string.Empty : "&";

			return separatorString + name + "=" + value;
		}
	}

	public static ServerConnector This
	{
		get
		{
			return _this;
		}
	}

	/// <summary>
	/// A second instance destroys its own GameObject and leaves _this untouched. The first instance
	/// survives scene loads, so its keys and player data persist.
	/// </summary>
	private void Awake()
	{
		// Singltone
		if (_this != null)
		{
			Destroy(gameObject);
			return;
		}

		_this = this;
		DontDestroyOnLoad(_this);
	}

	/// <summary>
	/// Last server time received; read isAllowGetTime to know whether it has been set.
	/// </summary>
	public double Time
	{
		get
		{
			return _time;
		}
	}

	public Dictionary<string, string> PlayerData
	{
		get
		{
			return _playerData;
		}
	}

	/// <summary>
	/// _Init must come first because it builds the URLs and static data that the connection key
	/// request and the whole chain after it rely on.
	/// </summary>
	private void Start()
	{
		_Init();
		_GetConnectionKeyWrappers();
	}

	private void Update()
	{
		// The flag is cleared right after use, so InvokeRepeating is scheduled once per player
		// data load.
		if (!_isAllowStartRepeatingFunctions) return;

		_StartRepeatingFunctions();
		_isAllowStartRepeatingFunctions = false;
	}

	/// <summary>
	/// Appends to _serverUrl in place, so it must run only once per instance or the controller path
	/// would be added twice. It also reads GameData.This, which must already exist.
	/// </summary>
	private void _Init()
	{
		// Set certificate validation
		ServicePointManager.ServerCertificateValidationCallback = _ValidateCertification;

		_serverUrl = _serverUrl + "/" + _serverController + "/";

		_getConnectionKeyUrl = _serverUrl + "get-connection-key";
		_getSessionKeyUrl = _serverUrl + "get-session-key";
		_dailyUpdateUrl = _serverUrl + "daily-update";
		_getPlayerDataUrl = _serverUrl + "get-player-data";
		_minuteNotifyUrl = _serverUrl + "minute-notify";

		_watchVideoUrl = _serverUrl + "watch-video";
		_watchVideoDailyUrl = _serverUrl + "watch-video-daily";
		_redCoinsDailyUrl = _serverUrl + "red-coins-daily";
		_getLevelAwardUrl = _serverUrl + "get-level-award";
		_doubleLevelAwardUrl = _serverUrl + "double-level-award";
		_activateJumpUrl = _serverUrl + "activate-jump";
		_activateInvisibleUrl = _serverUrl + "activate-invisible";
		_iapUrl = _serverUrl + "iap";

		_staticData = new StaticData(SystemInfo.deviceModel,
		                             SystemInfo.deviceUniqueIdentifier,
		                             (GameData.This.platform == PLATFORM.ANDROID) ? "ANDROID" : "IOS",
		                             Application.systemLanguage.ToString(),
		                             _market);
	}

	/// <summary>
	/// Accepts a server certificate only when the platform reports no SSL policy errors at all.
	/// </summary>
	private bool _ValidateCertification(System.Object sender,
	                                    X509Certificate certification,
	                                    X509Chain chain,
	                                    System.Net.Security.SslPolicyErrors sslPolicyErrors)
	{
		return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
	}

	private void _StartRepeatingFunctions()
	{
		// The first call comes 60 seconds after scheduling, then one every 60 seconds. The method
		// is found by its name string, so renaming _MinuteNotify stops the calls without a compile
		// error.
		InvokeRepeating("_MinuteNotify", 60.0f, 60.0f);
	}

	/// <summary>
	/// Exists as the named target for InvokeRepeating above.
	/// </summary>
	private void _MinuteNotify()
	{
		_MinuteNotifyWrapper();
	}

	private void _GetConnectionKeyWrappers()
	{
		// A body-less GET; its reply text becomes _connectionKey.
		_GetRequest_Begin(_getConnectionKeyUrl, SERVER_REQUEST.GET_CONNECTION_KEY);
	}

	/// <summary>
	/// The only request that sends all five StaticData fields, each encrypted with the connection
	/// key.
	/// </summary>
	private void _GetSessionKeyWrappers()
	{
		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey)),
			new PostData("platform", Encrypter.Encrypt(_staticData.platform, _connectionKey)),
			new PostData("language", Encrypter.Encrypt(_staticData.language, _connectionKey)),
			new PostData("market", Encrypter.Encrypt(_staticData.market, _connectionKey))
		};

		_PostRequest_Begin(_getSessionKeyUrl, postDataArray, SERVER_REQUEST.GET_SESSION_KEY);
	}

	/// <summary>
	/// Like the player data and minute notify requests, it sends only the key and two encrypted
	/// device fields.
	/// </summary>
	private void _DailyUpdateWrappers()
	{
		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey))
		};

		_PostRequest_Begin(_dailyUpdateUrl, postDataArray, SERVER_REQUEST.DAILY_UPDATE);
	}

	private void _GetPlayerDataWrappers()
	{
		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey))
		};

		_PostRequest_Begin(_getPlayerDataUrl, postDataArray, SERVER_REQUEST.GET_PLAYER_DATA);
	}

	/// <summary>
	/// Fired by the repeating timer; its reply carries the server time.
	/// </summary>
	private void _MinuteNotifyWrapper()
	{
		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey))
		};

		_PostRequest_Begin(_minuteNotifyUrl, postDataArray, SERVER_REQUEST.MINUTE_NOTIFY);
	}

	/// <summary>
	/// Runs after _connectionKey has been stored, which the session key request below needs.
	/// </summary>
	private void _CompleteGetConnectionKey()
	{
		Debug.Log("Success Get Connection Key");

		loadingDataStep = 1;

		_GetSessionKeyWrappers();
	}

	private void _CompleteGetSessionKey()
	{
		// The session key reply is encrypted with the connection key. For example, a decrypted
		// "x:abc" keeps "abc", and "a:b:c" keeps "b". A reply with no ':' throws at the index.
		_sessionKey = Decrypter.Decrypt(_sessionKey, _connectionKey);
		_sessionKey = _sessionKey.Split(':')[1];

		Debug.Log("Success Get Session Key");

		loadingDataStep = 2;

		_DailyUpdateWrappers();
	}

	/// <summary>
	/// The daily update reply is only logged and is not decrypted or parsed.
	/// </summary>
	private void _CompleteDailyUpdate()
	{
		Debug.Log("Success Daily Update: " + _dailyUpdateResult);

		loadingDataStep = 3;

		_GetPlayerDataWrappers();
	}

	private void _CompleteGetPlayerData()
	{
		// Example: "server date:12345|coins:10" gives {"server date":"12345","coins":"10"} and
		// _time 12345. Only the text between the first and second ':' of an entry is kept as its
		// value.
		_playerDataString = Decrypter.Decrypt(_playerDataString, _sessionKey);

		string[] dataArray = _playerDataString.Split('|');

		for (int i = 0; i < dataArray.Length; ++i)
		{
			string[] preDataArray = dataArray[i].Split(':');

			// Add throws on a repeated key, including a second load into the same dictionary. An
			// entry with no ':' throws at the index.
			_playerData.Add(preDataArray[0], preDataArray[1]);
		}

		Debug.Log("Success Get Player Data: " + _playerDataString);

		foreach (KeyValuePair<string, string> pair in PlayerData)
		{
			Debug.Log(pair.Key + " = " + pair.Value);
		}

		// The reply must contain "server date", or the indexer throws before the flags below are
		// set.
		string serverDateValue = PlayerData["server date"];

		_time = (serverDateValue != string.Empty) ? Convert.ToDouble(serverDateValue) : 0;

		isAllowGetTime = true;

		// The flags and the final step are set only after _time is assigned, so readers never see
		// step 4 without a time.
		_isAllowStartRepeatingFunctions = true;

		loadingDataStep = 4;
	}

	private void _CompleteMinuteNotify()
	{
		// An empty decrypted reply sets the time to 0 instead of throwing in Convert.
		_timeString = Decrypter.Decrypt(_timeString, _sessionKey);

		_time = (_timeString != string.Empty) ? Convert.ToDouble(_timeString) : 0;
	}

	/// <summary>
	/// Only an exact "result" of 1 counts as success; a missing result stays 0 and takes the
	/// failure path. Example: "result:1|coins:50" overwrites an existing "coins" entry and calls
	/// API_WatchVideoComplete.
	/// </summary>
	private void _CompleteWatchVideo()
	{
		_watchVideoResult = Decrypter.Decrypt(_watchVideoResult, _sessionKey);

		string[] dataArray = _watchVideoResult.Split('|');

		int result = 0;

		for (int i = 0; i < dataArray.Length; ++i)
		{
			string[] preDataArray = dataArray[i].Split(':');

			if (preDataArray[0] == "result")
			{
				result = Convert.ToInt32(preDataArray[1]);
			}
			else
			if (_playerData.ContainsKey(preDataArray[0]))
			{
				_playerData[preDataArray[0]] = preDataArray[1];
			}
		}

		if (result == 1)
		{
			Entry.This.userInterface_Entry.API_WatchVideoComplete();
		}
		else
		{
			Entry.This.userInterface_Entry.API_WatchVideoFaild();
		}
	}

	/// <summary>
	/// Same parsing as _CompleteWatchVideo, with the daily video UI callbacks.
	/// </summary>
	private void _CompleteWatchVideoDaily()
	{
		_watchVideoDailyResult = Decrypter.Decrypt(_watchVideoDailyResult, _sessionKey);

		string[] dataArray = _watchVideoDailyResult.Split('|');

		int result = 0;

		for (int i = 0; i < dataArray.Length; ++i)
		{
			string[] preDataArray = dataArray[i].Split(':');

			if (preDataArray[0] == "result")
			{
				result = Convert.ToInt32(preDataArray[1]);
			}
			else
			if (_playerData.ContainsKey(preDataArray[0]))
			{
				_playerData[preDataArray[0]] = preDataArray[1];
			}
		}

		if (result == 1)
		{
			Entry.This.userInterface_Entry.API_WatchVideoDailyComplete();
		}
		else
		{
			Entry.This.userInterface_Entry.API_WatchVideoDailyFaild();
		}
	}

	/// <summary>
	/// Same parsing as _CompleteWatchVideo; success or failure goes to the red coins UI callbacks.
	/// </summary>
	private void _CompleteRedCoinsDaily()
	{
		_redCoinsDailyResult = Decrypter.Decrypt(_redCoinsDailyResult, _sessionKey);

		string[] dataArray = _redCoinsDailyResult.Split('|');

		int result = 0;

		for (int i = 0; i < dataArray.Length; ++i)
		{
			string[] preDataArray = dataArray[i].Split(':');

			if (preDataArray[0] == "result")
			{
				result = Convert.ToInt32(preDataArray[1]);
			}
			else
			if (_playerData.ContainsKey(preDataArray[0]))
			{
				_playerData[preDataArray[0]] = preDataArray[1];
			}
		}

		if (result == 1)
		{
			Entry.This.userInterface_Entry.API_RedCoinsDailyComplete();
		}
		else
		{
			Entry.This.userInterface_Entry.API_RedCoinsDailyFaild();
		}
	}

	/// <summary>
	/// Besides "result", it reads "blue reward" and "red reward" as integers and logs "debug"
	/// entries. Example: "result:1|blue reward:20|red reward:2" calls API_GetLevelCoinsComplete(20,
	/// 2).
	/// </summary>
	private void _CompleteGetLevelAward()
	{
		_getLevelAwardResult = Decrypter.Decrypt(_getLevelAwardResult, _sessionKey);

		string[] dataArray = _getLevelAwardResult.Split('|');

		int result = 0;
		int blueReward = 0;
		int redReward = 0;

		for (int i = 0; i < dataArray.Length; ++i)
		{
			string[] preDataArray = dataArray[i].Split(':');

			switch (preDataArray[0])
			{
				case "debug":
					Debug.Log("Server debug: " + preDataArray[1]);
					break;
				
				case "result":
					result = Convert.ToInt32(preDataArray[1]);
					break;
				
				case "blue reward":
					blueReward = Convert.ToInt32(preDataArray[1]);
					break;
				
				case "red reward":
					redReward = Convert.ToInt32(preDataArray[1]);
					break;
				
				default:
					if (_playerData.ContainsKey(preDataArray[0]))
					{
						_playerData[preDataArray[0]] = preDataArray[1];
					}
					break;
			}
		}

		// Only the first non-null room from Room0 to Room5 is notified. If none exists, the reply
		// still updates _playerData but nobody is told.
		if (Room0.This != null)
		{
			if (result == 1)
			{
				Room0.This.API_GetLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room0.This.API_GetLevelCoinsFailed();
			}
		}
		else
		if (Room1.This != null)
		{
			if (result == 1)
			{
				Room1.This.API_GetLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room1.This.API_GetLevelCoinsFailed();
			}
		}
		else
		if (Room2.This != null)
		{
			if (result == 1)
			{
				Room2.This.API_GetLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room2.This.API_GetLevelCoinsFailed();
			}
		}
		else
		if (Room3.This != null)
		{
			if (result == 1)
			{
				Room3.This.API_GetLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room3.This.API_GetLevelCoinsFailed();
			}
		}
		else
		if (Room4.This != null)
		{
			if (result == 1)
			{
				Room4.This.API_GetLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room4.This.API_GetLevelCoinsFailed();
			}
		}
		else
		if (Room5.This != null)
		{
			if (result == 1)
			{
				Room5.This.API_GetLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room5.This.API_GetLevelCoinsFailed();
			}
		}
	}

	/// <summary>
	/// Mirrors _CompleteGetLevelAward, calling the Double callbacks on the first existing room.
	/// </summary>
	private void _CompleteDoubleLevelAward()
	{
		_doubleLevelAwardResult = Decrypter.Decrypt(_doubleLevelAwardResult, _sessionKey);

		string[] dataArray = _doubleLevelAwardResult.Split('|');

		int result = 0;
		int blueReward = 0;
		int redReward = 0;

		for (int i = 0; i < dataArray.Length; ++i)
		{
			string[] preDataArray = dataArray[i].Split(':');

			switch (preDataArray[0])
			{
				case "debug":
					Debug.Log("Server debug: " + preDataArray[1]);
					break;
				
				case "result":
					result = Convert.ToInt32(preDataArray[1]);
					break;
				
				case "blue reward":
					blueReward = Convert.ToInt32(preDataArray[1]);
					break;
				
				case "red reward":
					redReward = Convert.ToInt32(preDataArray[1]);
					break;
				
				default:
					if (_playerData.ContainsKey(preDataArray[0]))
					{
						_playerData[preDataArray[0]] = preDataArray[1];
					}
					break;
			}
		}

		if (Room0.This != null)
		{
			if (result == 1)
			{
				Room0.This.API_DoubleLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room0.This.API_DoubleLevelCoinsFailed();
			}
		}
		else
		if (Room1.This != null)
		{
			if (result == 1)
			{
				Room1.This.API_DoubleLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room1.This.API_DoubleLevelCoinsFailed();
			}
		}
		else
		if (Room2.This != null)
		{
			if (result == 1)
			{
				Room2.This.API_DoubleLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room2.This.API_DoubleLevelCoinsFailed();
			}
		}
		else
		if (Room3.This != null)
		{
			if (result == 1)
			{
				Room3.This.API_DoubleLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room3.This.API_DoubleLevelCoinsFailed();
			}
		}
		else
		if (Room4.This != null)
		{
			if (result == 1)
			{
				Room4.This.API_DoubleLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room4.This.API_DoubleLevelCoinsFailed();
			}
		}
		else
		if (Room5.This != null)
		{
			if (result == 1)
			{
				Room5.This.API_DoubleLevelCoinsComplete(blueReward, redReward);
			}
			else
			{
				Room5.This.API_DoubleLevelCoinsFailed();
			}
		}
	}

	/// <summary>
	/// Only success is reported; a result other than 1 updates _playerData silently.
	/// </summary>
	private void _CompleteActivateJump()
	{
		_activateJumpResult = Decrypter.Decrypt(_activateJumpResult, _sessionKey);

		string[] dataArray = _activateJumpResult.Split('|');

		int result = 0;

		for (int i = 0; i < dataArray.Length; ++i)
		{
			string[] preDataArray = dataArray[i].Split(':');

			if (preDataArray[0] == "result")
			{
				result = Convert.ToInt32(preDataArray[1]);
			}
			else
			if (_playerData.ContainsKey(preDataArray[0]))
			{
				_playerData[preDataArray[0]] = preDataArray[1];
			}
		}

		if (result == 1)
		{
			Entry.This.userInterface_Entry.API_ActivationJumpComplete();
		}
	}

	/// <summary>
	/// Same as _CompleteActivateJump, for the invisible activation.
	/// </summary>
	private void _CompleteActivateInvisible()
	{
		_activateInvisibleResult = Decrypter.Decrypt(_activateInvisibleResult, _sessionKey);

		string[] dataArray = _activateInvisibleResult.Split('|');

		int result = 0;

		for (int i = 0; i < dataArray.Length; ++i)
		{
			string[] preDataArray = dataArray[i].Split(':');

			if (preDataArray[0] == "result")
			{
				result = Convert.ToInt32(preDataArray[1]);
			}
			else
			if (_playerData.ContainsKey(preDataArray[0]))
			{
				_playerData[preDataArray[0]] = preDataArray[1];
			}
		}

		if (result == 1)
		{
			Entry.This.userInterface_Entry.API_ActivationInvisibleComplete();
		}
	}

	/// <summary>
	/// Reports both success and failure to the UI, unlike the two activation handlers.
	/// </summary>
	private void _CompleteIap()
	{
		_iapResult = Decrypter.Decrypt(_iapResult, _sessionKey);

		string[] dataArray = _iapResult.Split('|');

		int result = 0;

		for (int i = 0; i < dataArray.Length; ++i)
		{
			string[] preDataArray = dataArray[i].Split(':');

			if (preDataArray[0] == "result")
			{
				result = Convert.ToInt32(preDataArray[1]);
			}
			else
			if (_playerData.ContainsKey(preDataArray[0]))
			{
				_playerData[preDataArray[0]] = preDataArray[1];
			}
		}

		if (result == 1)
		{
			Entry.This.userInterface_Entry.API_IapComplete();
		}
		else
		{
			Entry.This.userInterface_Entry.API_IapFailed();
		}
	}

	/// <summary>
	/// The failure handlers for the startup chain only log. The next step is never started, so
	/// loading stops at the current loadingDataStep.
	/// </summary>
	private void _FailedGetConnectionKey()
	{
		Debug.Log("Failed Get Connection Key");
	}

	private void _FailedGetSessionKey()
	{
		Debug.Log("Failed Get Session Key");
	}

	private void _FailedDailyUpdate()
	{
		Debug.Log("Failed Daily Update");
	}

	private void _FailedGetPlayerData()
	{
		Debug.Log("Failed Get Player Data");
	}

	private void _FailedMinuteNotify()
	{
		Debug.Log("Failed Minute Notify");
	}

	/// <summary>
	/// Routes a failed request to the same first existing room the success path would use.
	/// </summary>
	private void _FailedGetLevelAward()
	{
		if (Room0.This != null) Room0.This.API_GetLevelCoinsFailed();
		else if (Room1.This != null) Room1.This.API_GetLevelCoinsFailed();
		else if (Room2.This != null) Room2.This.API_GetLevelCoinsFailed();
		else if (Room3.This != null) Room3.This.API_GetLevelCoinsFailed();
		else if (Room4.This != null) Room4.This.API_GetLevelCoinsFailed();
		else if (Room5.This != null) Room5.This.API_GetLevelCoinsFailed();
	}

	private void _FailedDoubleLevelAward()
	{
		if (Room0.This != null) Room0.This.API_DoubleLevelCoinsFailed();
		else if (Room1.This != null) Room1.This.API_DoubleLevelCoinsFailed();
		else if (Room2.This != null) Room2.This.API_DoubleLevelCoinsFailed();
		else if (Room3.This != null) Room3.This.API_DoubleLevelCoinsFailed();
		else if (Room4.This != null) Room4.This.API_DoubleLevelCoinsFailed();
		else if (Room5.This != null) Room5.This.API_DoubleLevelCoinsFailed();
	}


	/// <summary>
	/// Only GET_CONNECTION_KEY starts a response. For any other value the request object is created
	/// but never sent.
	/// </summary>
	private void _GetRequest_Begin(string url, SERVER_REQUEST serverRequest)
	{
		Uri uri = new Uri(url);

		_httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
		_httpWebRequest.Method = "GET";

		switch (serverRequest)
		{
			case SERVER_REQUEST.GET_CONNECTION_KEY:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_GetConnectionKey, _httpWebRequest);
				break;
		}
	}

	/// <summary>
	/// The body is written synchronously before the response is awaited asynchronously.
	/// ContentLength is set from the encoded bytes before the stream is opened, as HttpWebRequest
	/// requires.
	/// </summary>
	private void _PostRequest_Begin(string url, List<PostData> postArray, SERVER_REQUEST serverRequest)
	{
		Uri uri = new Uri(url);

		string postData = string.Empty;

		for (int i = 0; i < postArray.Count; ++i)
		{
			postData += postArray[i].ToString(i);
		}

		byte[] httpRequestBodyBytes = Encoding.ASCII.GetBytes(postData);

		_httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
		_httpWebRequest.Method = "POST";
		_httpWebRequest.ContentType = "application/x-www-form-urlencoded";
		_httpWebRequest.ContentLength = httpRequestBodyBytes.Length;

		using (Stream stream = _httpWebRequest.GetRequestStream())
		{
			stream.Write(httpRequestBodyBytes, 0, httpRequestBodyBytes.Length);
		}

		// GET_CONNECTION_KEY has no case here, so passing it would write the body but never begin
		// a response.
		switch (serverRequest)
		{
			case SERVER_REQUEST.MINUTE_NOTIFY:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_MinuteNotify, _httpWebRequest);
				break;
			
			case SERVER_REQUEST.GET_SESSION_KEY:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_GetSessionKey, _httpWebRequest);
				break;
			
			case SERVER_REQUEST.DAILY_UPDATE:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_DailyUpdate, _httpWebRequest);
				break;
			
			case SERVER_REQUEST.GET_PLAYER_DATA:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_GetPlayerData, _httpWebRequest);
				break;

			case SERVER_REQUEST.WATCH_VIDEO:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_WatchVideo, _httpWebRequest);
				break;
			
			case SERVER_REQUEST.WATCH_VIDEO_DAILY:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_WatchVideoDaily, _httpWebRequest);
				break;
			
			case SERVER_REQUEST.RED_COINS_DAILY:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_RedCoinsDaily, _httpWebRequest);
				break;
			
			case SERVER_REQUEST.GET_LEVEL_AWARD:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_GetLevelAward, _httpWebRequest);
				break;
			
			case SERVER_REQUEST.DOUBLE_LEVEL_AWARD:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_DoubleLevelAward, _httpWebRequest);
				break;
			
			case SERVER_REQUEST.ACTIVATE_JUMP:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_ActivateJump, _httpWebRequest);
				break;
			
			case SERVER_REQUEST.ACTIVATE_INVISIBLE:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_ActivateInvisible, _httpWebRequest);
				break;
			
			case SERVER_REQUEST.IAP:
				_httpWebRequest.BeginGetResponse(_PostRequest_End_Iap, _httpWebRequest);
				break;
		}
	}

	/// <summary>
	/// Ends the request passed as the async state and reads its answer, disposing the response. On a
	/// network error or failed status it runs onFailed and gives null; with no onFailed it throws.
	/// </summary>
	private string _EndRequest(IAsyncResult result, Action onFailed)
	{
		// Uses the request carried in AsyncState instead of the shared field, so each callback
		// ends its own request.
		HttpWebRequest httpWebRequest = (HttpWebRequest)result.AsyncState;

		try
		{
			// Called only to end the async operation and raise a WebException on failure; the body
			// is read below.
			httpWebRequest.EndGetResponse(result);
		}
		catch (WebException) when (onFailed != null)
		{
			onFailed();
			return null;
		}

		using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
		using (StreamReader stream = new StreamReader(httpWebResponse.GetResponseStream()))
		{
			return stream.ReadToEnd();
		}
	}

	/// <summary>
	/// A null return means the failure handler has already run. Any non-null reply, even an empty
	/// one, continues the chain.
	/// </summary>
	private void _PostRequest_End_GetConnectionKey(IAsyncResult result)
	{
		_connectionKey = _EndRequest(result, _FailedGetConnectionKey);
		if (_connectionKey != null) _CompleteGetConnectionKey();
	}

	private void _PostRequest_End_GetSessionKey(IAsyncResult result)
	{
		_sessionKey = _EndRequest(result, _FailedGetSessionKey);
		if (_sessionKey != null) _CompleteGetSessionKey();
	}

	private void _PostRequest_End_DailyUpdate(IAsyncResult result)
	{
		_dailyUpdateResult = _EndRequest(result, _FailedDailyUpdate);
		if (_dailyUpdateResult != null) _CompleteDailyUpdate();
	}

	private void _PostRequest_End_GetPlayerData(IAsyncResult result)
	{
		_playerDataString = _EndRequest(result, _FailedGetPlayerData);
		if (_playerDataString != null) _CompleteGetPlayerData();
	}

	private void _PostRequest_End_MinuteNotify(IAsyncResult result)
	{
		_timeString = _EndRequest(result, _FailedMinuteNotify);
		if (_timeString != null) _CompleteMinuteNotify();
	}

	private void _PostRequest_End_WatchVideo(IAsyncResult result)
	{
		// A network failure goes straight to the UI failure callback, the same one used when the
		// reply's result is not 1.
		_watchVideoResult = _EndRequest(result, Entry.This.userInterface_Entry.API_WatchVideoFaild);
		if (_watchVideoResult != null) _CompleteWatchVideo();
	}

	private void _PostRequest_End_WatchVideoDaily(IAsyncResult result)
	{
		_watchVideoDailyResult = _EndRequest(result, Entry.This.userInterface_Entry.API_WatchVideoDailyFaild);
		if (_watchVideoDailyResult != null) _CompleteWatchVideoDaily();
	}

	private void _PostRequest_End_RedCoinsDaily(IAsyncResult result)
	{
		_redCoinsDailyResult = _EndRequest(result, Entry.This.userInterface_Entry.API_RedCoinsDailyFaild);
		if (_redCoinsDailyResult != null) _CompleteRedCoinsDaily();
	}

	/// <summary>
	/// The failure path notifies the first existing room through _FailedGetLevelAward.
	/// </summary>
	private void _PostRequest_End_GetLevelAward(IAsyncResult result)
	{
		_getLevelAwardResult = _EndRequest(result, _FailedGetLevelAward);
		if (_getLevelAwardResult != null) _CompleteGetLevelAward();
	}

	private void _PostRequest_End_DoubleLevelAward(IAsyncResult result)
	{
		_doubleLevelAwardResult = _EndRequest(result, _FailedDoubleLevelAward);
		if (_doubleLevelAwardResult != null) _CompleteDoubleLevelAward();
	}

	private void _PostRequest_End_ActivateJump(IAsyncResult result)
	{
		// With null onFailed, a WebException is not caught in _EndRequest and escapes this
		// callback; no UI notification follows.
		_activateJumpResult = _EndRequest(result, null);
		if (_activateJumpResult != null) _CompleteActivateJump();
	}

	private void _PostRequest_End_ActivateInvisible(IAsyncResult result)
	{
		// Same as the jump callback: no failure handler is passed.
		_activateInvisibleResult = _EndRequest(result, null);
		if (_activateInvisibleResult != null) _CompleteActivateInvisible();
	}

	private void _PostRequest_End_Iap(IAsyncResult result)
	{
		_iapResult = _EndRequest(result, Entry.This.userInterface_Entry.API_IapFailed);
		if (_iapResult != null) _CompleteIap();
	}

	/// <summary>
	/// The UI begin callback fires before the request is built. The reply is decrypted with
	/// _sessionKey, so this needs the startup chain to have passed step 2.
	/// </summary>
	public void API_WatchVideo()
	{
		Entry.This.userInterface_Entry.API_WatchVideoBegin();

		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey))
		};

		_PostRequest_Begin(_watchVideoUrl, postDataArray, SERVER_REQUEST.WATCH_VIDEO);
	}

	public void API_WatchVideoDaily()
	{
		Entry.This.userInterface_Entry.API_WatchVideoDailyBegin();

		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey))
		};

		_PostRequest_Begin(_watchVideoDailyUrl, postDataArray, SERVER_REQUEST.WATCH_VIDEO_DAILY);
	}

	public void API_RedCoinsDaily()
	{
		Entry.This.userInterface_Entry.API_RedCoinsDailyBegin();

		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey))
		};

		_PostRequest_Begin(_redCoinsDailyUrl, postDataArray, SERVER_REQUEST.RED_COINS_DAILY);
	}

	/// <summary>
	/// Device fields are encrypted with the connection key, while the three numbers are encrypted
	/// with the session key after ToString.
	/// </summary>
	public void API_GetLevelAward(int blueReward, int redReward, int nextLevel)
	{
		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey)),
			new PostData("blueReward", Encrypter.Encrypt(blueReward.ToString(), _sessionKey)),
			new PostData("redReward", Encrypter.Encrypt(redReward.ToString(), _sessionKey)),
			new PostData("nextLevel", Encrypter.Encrypt(nextLevel.ToString(), _sessionKey))
		};

		_PostRequest_Begin(_getLevelAwardUrl, postDataArray, SERVER_REQUEST.GET_LEVEL_AWARD);
	}

	/// <summary>
	/// Same layout as API_GetLevelAward without nextLevel.
	/// </summary>
	public void API_DoubleLevelAward(int blueReward, int redReward)
	{
		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey)),
			new PostData("blueReward", Encrypter.Encrypt(blueReward.ToString(), _sessionKey)),
			new PostData("redReward", Encrypter.Encrypt(redReward.ToString(), _sessionKey))
		};

		_PostRequest_Begin(_doubleLevelAwardUrl, postDataArray, SERVER_REQUEST.DOUBLE_LEVEL_AWARD);
	}

	/// <summary>
	/// Sends only the key and device fields; the server reply decides success.
	/// </summary>
	public void API_ActivateJump()
	{
		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey))
		};

		_PostRequest_Begin(_activateJumpUrl, postDataArray, SERVER_REQUEST.ACTIVATE_JUMP);
	}

	public void API_ActivateInvisible()
	{
		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey))
		};

		_PostRequest_Begin(_activateInvisibleUrl, postDataArray, SERVER_REQUEST.ACTIVATE_INVISIBLE);
	}

	/// <summary>
	/// The purchase number is encrypted with the session key like the reward values.
	/// </summary>
	public void API_Iap(int iapNumber)
	{
		List<PostData> postDataArray = new List<PostData>
		{
			new PostData("connectionKey", _connectionKey),
			new PostData("deviceModel", Encrypter.Encrypt(_staticData.deviceModel, _connectionKey)),
			new PostData("deviceId", Encrypter.Encrypt(_staticData.deviceId, _connectionKey)),
			new PostData("iapNumber", Encrypter.Encrypt(iapNumber.ToString(), _sessionKey))
		};

		_PostRequest_Begin(_iapUrl, postDataArray, SERVER_REQUEST.IAP);
	}
}
