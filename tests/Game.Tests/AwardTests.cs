/*
 * Checks what completing Room 1 awards. Each test starts the Entry scene through World.StartEntry
 * and steps into Room 1 with EnterRoom1. It then gathers pickups with Scenes.Touch and forces
 * completion with CompleteRoom. Finally it reads the completion canvas, GameData and
 * ServerConnector.This.PlayerData, and the using block disposes the server at the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AwardTests
{
	/// <summary>From the loaded entry screen into "Room 1".</summary>
	private static void EnterRoom1()
	{
		// Room 0 is selected first, so one step right picks Room 1; the two frames let the scene
		// load and its objects wake before any touch.
		Entry.This.userInterface_Entry.Action_Right();
		Entry.This.userInterface_Entry.Action_Select();
		Engine.Frame();
		Engine.Frame();
	}

	private static CanvasComplete CompleteRoom()
	{
		// Opens the receiving canvas directly instead of killing the room's enemies, then polls
		// frames until the completion canvas is active; World.RunUntil fails the test after 10
		// real seconds.
		Room1.This.OpenReceivingCanvas();
		GameObject complete = World.Find("Canvas Complete");
		World.RunUntil(() => complete.activeSelf);
		return complete.GetComponent<CanvasComplete>();
	}

	[Fact]
	public void J10_CompleteARoom()
	{
		using (World.StartEntry())
		{
			EnterRoom1();
			Scenes.Touch(World.Find("Coin 1"));
			Scenes.Touch(World.Find("Coin 2"));
			Scenes.Touch(World.Find("Red Coin"));
			CanvasComplete complete = CompleteRoom();
			Assert.Equal("2", complete.textCoins.text);
			Assert.Equal("1", complete.textRedCoins.text);
			Assert.Equal(complete.completeStarColor, complete.star2.color);
			Assert.Equal(complete.completeStarColor, complete.star3.color);
			Assert.Equal(3, GameData.This.Room1Stars);
			Assert.Equal("2", ServerConnector.This.PlayerData["last opened level"]);
			// Blue coins 102 is the entry screen's 100 plus the 2 coins gathered here.
			Assert.Equal("102", ServerConnector.This.PlayerData["blue coins"]);

			// A worse run, three deaths and no coins, leaves the best stars stored.
			complete.Action_Restart();
			Engine.Frame();
			Engine.Frame();
			for (int i = 0; i < 3; i++)
			{
				Scenes.Touch(World.Find("Fire"));
			}
			complete = CompleteRoom();
			Assert.Equal(complete.failedStarColor, complete.star2.color);
			Assert.Equal(complete.failedStarColor, complete.star3.color);
			Assert.Equal(3, GameData.This.Room1Stars);
		}
	}

	[Fact]
	public void J11_DoubleTheAward()
	{
		using (World.StartEntry())
		{
			EnterRoom1();
			Scenes.Touch(World.Find("Coin 1"));
			Scenes.Touch(World.Find("Red Coin"));
			CanvasComplete complete = CompleteRoom();
			UserInterface_Room1 ui = World.Find<UserInterface_Room1>("UI");

			// A skipped ad changes nothing: the 1 coin stays 1 and blue coins stay at 100 + 1 =
			// 101.
			Advertisement.nextResult = ShowResult.Skipped;
			ui.Action_DoubleReward();
			Engine.Run(0.5f);
			Assert.False(World.Find("Canvas Double").activeSelf);
			Assert.Equal("1", complete.textCoins.text);
			Assert.Equal("101", ServerConnector.This.PlayerData["blue coins"]);

			// The second press, made without setting a result, doubles both counts to 2 and brings
			// blue coins to 102; the double button turning non-interactable marks the end.
			ui.Action_DoubleReward();
			World.RunUntil(() => !complete.buttonDoubleReward.interactable);
			Assert.Equal("2", complete.textCoins.text);
			Assert.Equal("2", complete.textRedCoins.text);
			Assert.False(World.Find("Canvas Double").activeSelf);
			Assert.Equal("102", ServerConnector.This.PlayerData["blue coins"]);
		}
	}
}
