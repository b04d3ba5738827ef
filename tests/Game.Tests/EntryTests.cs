/*
 * Tests the entry screen: loaded values, the room carousel, rewarded videos, daily gifts, skill
 * and in-app purchases, audio and quit. Each test starts through World.StartEntry, which serves
 * player data from a GameServer on a free loopback port and returns only once the waiting canvas
 * is gone, so every assertion sees loaded data. Ui and Text are shortcuts to the entry UI held by
 * Entry.This and to a named Text's string. Panels are found while still inactive and then polled
 * with World.RunUntil.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EntryTests
{
	private static UserInterface_Entry Ui
	{
		get { return Entry.This.userInterface_Entry; }
	}

	private static string Text(string name)
	{
		return World.Find<Text>(name).text;
	}

	[Fact]
	public void J1_StartAndLoad()
	{
		using (World.StartEntry())
		{
			// Once loading is done, the connector's step counter has reached 5 and the texts show
			// the values the server sent.
			Assert.Equal(5, ServerConnector.This.loadingDataStep);
			Assert.Equal("99", Text("Progress"));
			Assert.Equal("100", Text("Coins"));
			Assert.Equal("10", Text("Red Coins"));
			Assert.Equal("150", Text("Jump Cost"));
			Assert.Equal("30", Text("Invisible Cost"));
			Assert.Equal("100", Text("Daily Coins"));
			// The server date is today's UTC date in day.month.year form.
			Assert.Equal(DateTime.UtcNow.ToString("dd.MM.yyyy"), Text("Server Date"));
			// A first launch shows its panel with the audio menu hidden.
			Engine.Run(0.5f);
			Assert.True(World.Find("Panel First Launch").activeSelf);
			Assert.False(World.Find("Panel Audio Menu").activeSelf);

			// Room 0 starts unlocked and Room 1 locked.
			Assert.False(World.Find("Panel Room 0").GetComponent<Room_UI>().lockImage.activeSelf);
			Ui.Action_Right();
			Room_UI room1 = World.Find<Room_UI>("Panel Room 1");
			Assert.True(room1.lockImage.activeSelf);
		}
	}

	[Fact]
	public void J3_VideoFor50Coins()
	{
		using (GameServer server = World.StartEntry())
		{
			GameObject complete = World.Find("Panel Video Complete");
			GameObject failed = World.Find("Panel Video Failed");
			// Three videos each add 50 to the starting 100, giving 150, 200 and 250.
			for (int coins = 150; coins <= 250; coins += 50)
			{
				Ui.Action_WatchVideo();
				// The minute timer fires while the video's request is pending.
				ServerConnector.This.SendMessage("_MinuteNotify");
				World.RunUntil(() => complete.activeSelf);
				Assert.Equal(coins.ToString(), Text("Coins"));
			}
			// A fourth video shows the failed panel instead and leaves the coins at 250.
			Ui.Action_WatchVideo();
			World.RunUntil(() => failed.activeSelf);
			Assert.False(complete.activeSelf);
			Assert.Equal("250", Text("Coins"));

			// With the server gone, the request's failure shows as a failed video.
			server.Dispose();
			Ui.Action_WatchVideo();
			// The failed panel is not shown at once; it appears only after frames run and the
			// request fails.
			Assert.False(failed.activeSelf);
			World.RunUntil(() => failed.activeSelf);
		}
	}

	[Fact]
	public void J4_DailyGifts()
	{
		using (World.StartEntry())
		{
			GameObject complete = World.Find("Panel Video Complete");
			Button dailyButton = World.Find<Button>("Button Daily Coins");
			int coins = 100;
			// Gifts grow 100, 150, 200 and add up: 100 to 200 to 350 to 550; after the third the
			// button is disabled.
			foreach (int gift in new[] { 100, 150, 200 })
			{
				Assert.True(dailyButton.interactable);
				Assert.Equal(gift.ToString(), Text("Daily Coins"));
				Ui.Action_WatchVideoDaily();
				World.RunUntil(() => complete.activeSelf);
				coins += gift;
				Assert.Equal(coins.ToString(), Text("Coins"));
				Assert.Equal(gift.ToString(), Text("Reward Daily"));
			}
			Assert.False(dailyButton.interactable);

			// The red-coin gift takes red coins from 10 to 30, and with both gifts spent the
			// notice text changes.
			Ui.Action_RedCoinsDaily();
			World.RunUntil(() => complete.activeSelf);
			Assert.Equal("30", Text("Red Coins"));
			Assert.False(World.Find<Button>("Button Daily Red Coins").interactable);
			Assert.Equal("gifts will be updated tomorrow", Text("Daily Gifts"));
		}
	}

	[Fact]
	public void J5_BuyASkill()
	{
		using (World.StartEntry())
		{
			Button jump = World.Find<Button>("Button Jump Skill");
			// With 100 coins the 150-coin jump is not affordable; one video brings 150 and enables
			// it, and buying spends all of it.
			Assert.False(jump.interactable);

			Ui.Action_WatchVideo();
			World.RunUntil(() => jump.interactable);
			Ui.Action_ActivateJump();
			GameObject activated = World.Find("Panel Jump Activated");
			World.RunUntil(() => activated.activeSelf);
			Assert.Equal("0", Text("Coins"));
			Assert.False(World.Find("Panel Jump Not Activated").activeSelf);
			Assert.Equal("1", ServerConnector.This.PlayerData["is skill 1"]);
		}
	}

	[Fact]
	public void J6_BuyALivesPack()
	{
		using (World.StartEntry())
		{
			PurchaseManager store = World.Find<PurchaseManager>("PurchaseManager");
			GameObject panel = World.Find("Panel Iap");
			// Without payment, the purchase shows no panel and leaves the flag at "0".
			store.BuyNonConsumable("iap_2");
			Engine.Run(0.5f);
			Assert.False(panel.activeSelf);
			Assert.Equal("0", ServerConnector.This.PlayerData["is iap 2"]);

			Store.MarkPaid("iap_2");
			store.BuyNonConsumable("iap_2");
			GameObject complete = World.Find("Panel Iap Complete");
			World.RunUntil(() => complete.activeSelf);
			Assert.Equal("1", ServerConnector.This.PlayerData["is iap 2"]);
			Assert.True(World.Find("Panel Iap 2 Bought").activeSelf);
			Assert.False(World.Find<Button>("Button Iap 2").interactable);

			// Even when marked paid, iap_1 shows no loading panel and still leaves its flag at "0"
			// after half a second.
			Store.MarkPaid("iap_1");
			store.BuyNonConsumable("iap_1");
			Assert.False(World.Find("Panel Iap Loading").activeSelf);
			Engine.Run(0.5f);
			Assert.Equal("0", ServerConnector.This.PlayerData["is iap 1"]);
		}
	}

	[Fact]
	public void J2_ChooseARoom()
	{
		using (World.StartEntry())
		{
			Button left = World.Find<Button>("Button Left");
			Button right = World.Find<Button>("Button Right");
			// The carousel starts at Room 0 with Left disabled; Left wraps to Room 5 and disables
			// Right, and Right from there returns to Room 0.
			Assert.False(left.interactable);
			Assert.True(right.interactable);

			Ui.Action_Left();
			Assert.True(World.Find("Panel Room 5").activeSelf);
			Assert.False(right.interactable);
			Assert.True(left.interactable);
			Ui.Action_Right();
			Assert.False(World.Find("Panel Room 1").activeSelf);
			Assert.False(left.interactable);

			// Room 1's select button is not interactable, yet Select still records room 1, and one
			// frame later the Room 1 scene is active.
			Ui.Action_Right();
			Assert.False(World.Find<Room_UI>("Panel Room 1").buttonSelectRoom.interactable);
			Assert.True(World.Find<Room_UI>("Panel Room 0").buttonSelectRoom.interactable);
			Ui.Action_Select();
			Assert.Equal(1, GameData.This.SelectedRoom);
			Engine.Frame();
			Assert.Equal("Room 1", SceneManager.GetActiveScene().name);
			Assert.True(Room1.This != null);
		}
	}

	[Fact]
	public void J7_SoundAndQuit()
	{
		using (World.StartEntry())
		{
			GameObject audioMenu = World.Find("Panel Audio Menu");
			Button audio = World.Find<Button>("Button Audio");
			// Each Sound press flips IsAudio, the audio menu and the button sprite together.
			Ui.Action_Sound();
			Assert.False(GameData.This.IsAudio);
			Assert.False(audioMenu.activeSelf);
			Assert.Same(Ui.spriteAudioOff, audio.image.sprite);
			Ui.Action_Sound();
			Assert.True(GameData.This.IsAudio);
			Assert.True(audioMenu.activeSelf);
			Assert.Same(Ui.spriteAudioOn, audio.image.sprite);

			GameObject quit = World.Find("Canvas Quit");
			// Releasing Escape opens the quit canvas on the next frame; No hides it without
			// quitting, and Yes sets QuitRequested.
			Engine.ReleaseKey(KeyCode.Escape);
			Engine.Frame();
			Assert.True(quit.activeSelf);
			Ui.Action_NoQuit();
			Assert.False(quit.activeSelf);
			Assert.False(Engine.QuitRequested);
			Ui.Action_YesQuit();
			Assert.True(Engine.QuitRequested);
		}
	}
}
