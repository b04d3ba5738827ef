using UnityEngine;
using UnityEngine.UI;

public enum PLATFORM { ANDROID, IPHONE };

/// <summary>
/// Kinds of request sent to the game server.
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
};
