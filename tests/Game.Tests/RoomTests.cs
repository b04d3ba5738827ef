/*
 * Tests play in Room 1 loaded through World.LoadRoom, whose extra "key=value" strings override the
 * default player-data flags before the scene loads. The tests cover pickups, lives and movement,
 * the jump skill's timing, and the kill count that ends the room.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
	[Fact]
	public void J8_PlayARoom()
	{
		// With iap 2 bought the room starts with 8 lives; skill 1 shows its button, while skill 2,
		// left at "0", keeps the invisible button hidden.
		World.LoadRoom(1, "is iap 2=1", "is skill 1=1");
		Assert.Equal("8", World.Find<Text>("Lives").text);
		Assert.True(World.Find("Button Skill Jump").activeInHierarchy);
		Assert.False(World.Find("Button Skill Invisible").activeInHierarchy);

		Scenes.Touch(World.Find("Coin 1"));
		Scenes.Touch(World.Find("Coin 2"));
		Scenes.Touch(World.Find("Red Coin"));
		Scenes.Touch(World.Find("Live"));
		Assert.Equal("2", World.Find<Text>("Coins").text);
		Assert.Equal("1", World.Find<Text>("Red Coins").text);
		Assert.Equal("9", World.Find<Text>("Lives").text);

		Rigidbody2D ninja = World.Find<Rigidbody2D>("Ninja");
		Touch_BTN_Arrows arrows = World.Find<Touch_BTN_Arrows>("Arrows");
		// Velocity follows the arrows only after a frame, while JumpOn sets upward velocity at
		// once.
		arrows.OnPress_IE(1);
		Engine.Frame();
		Assert.True(ninja.velocity.x > 0f);
		arrows.OnRelease_IE(1);
		Engine.Frame();
		Assert.Equal(0f, ninja.velocity.x);

		World.Find<UserInterface_Room1>("UI").Action_JumpOn();
		Assert.True(ninja.velocity.y > 0f);
	}

	[Fact]
	public void J13_SkillsInPlay()
	{
		World.LoadRoom(1, "is skill 1=1");
		NinjaMovementScript ninja = World.Find<NinjaMovementScript>("Ninja");
		Button button = World.Find<Button>("Button Skill Jump");

		World.Find<ButtonSkillJump>("Button Skill Jump").OnClick();
		Assert.True(ninja.DoubleJump);
		Assert.False(button.interactable);
		Assert.True(World.Find("Block Skill Jump").activeSelf);

		// Double jump ends before 5.1 s; the button stays disabled until some point before 15.1 s.
		Engine.Run(5.1f);
		Assert.False(ninja.DoubleJump);
		Assert.False(button.interactable);

		Engine.Run(10f);
		Assert.True(button.interactable);
		Assert.False(World.Find("Block Skill Jump").activeSelf);
	}

	[Fact]
	public void FifthKillOpensRoom1ReceivingCanvas()
	{
		World.LoadRoom(1);
		GameObject receiving = World.Find("Canvas Receiving");
		for (int i = 1; i <= 4; i++)
		{
			Scenes.Stomp(World.Find("Enemy " + i));
		}
		// Four stomps and a frame keep the canvas hidden; the fifth opens it without a frame.
		Engine.Frame();
		Assert.False(receiving.activeSelf);

		Scenes.Stomp(World.Find("Enemy 5"));
		Assert.True(receiving.activeSelf);
	}
}
