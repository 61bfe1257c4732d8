/*
 * Drives the main and intro menus with up, down and jump, and checks the highlight, wrapping, the
 * fading scene change, quitting and saved data.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	static readonly Color Red = new Color(0.522f, 0.145f, 0.145f);

	[Fact]
	public void MainMenuStartsTheGameOnTheFirstItem() {
		Start("MainMenu");
		Play(1);
		Play(1, "jump");
		Assert.True(Printed("play select"));
		Assert.Equal(1, Count("FadeOut(Clone)"));
		// The selection frame and 24 more still show MainMenu; Intro loads on the 25th.
		Play(24);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play(1);
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuQuitsOnTheSecondItem() {
		Start("MainMenu");
		Play(20);
		Play(1, "down");
		Play(1, "jump");
		Play(25);
		Assert.True(Engine.quit);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void HighlightPulsesWrapsAtBothEndsAndWaitsBetweenMoves() {
		Start("MainMenu");
		MainMenu menu = Find("MainMenu").GetComponent<MainMenu>();
		Play(20);
		Play(1, "up");
		Assert.Equal(1, menu.menuItemIndex);
		// With up held for ten more frames the index stays put, because a move needs the wait that
		// the Play(20) calls give.
		Play(10, "up");
		Assert.Equal(1, menu.menuItemIndex);
		Play(20);
		Play(1, "down");
		Assert.Equal(0, menu.menuItemIndex);
		Assert.Equal(Red, Find("Start").renderer.material.color);
		Assert.Equal(Color.white, Find("Quit").renderer.material.color);
		Play(5);
		Assert.NotEqual(1f, Find("Start").transform.localScale.x);
	}

	[Fact]
	public void EasyIsTheDifficultyThatLevel00HoldsAndSaves() {
		Start("Intro");
		for (int i = 0; i < 3; i++) {
			Play(20);
			// Three downs from the first item reach Easy, which Level00 saves as 10.
			Play(1, "down");
		}
		Play(1, "jump");
		Play(25);
		Assert.Equal("Level00", Application.loadedLevelName);
		Play(1, "s");
		Assert.Equal(10, PlayerPrefs.GetInt("DifficultyLevel"));
	}

	[Fact]
	public void IntroLoadsSavedDataAndQuitsOnAnUnlistedLabel() {
		PlayerPrefs.SetInt("CollectedItems", 4);
		Start("Intro");
		Play(20);
		// Up from the first item wraps to the last, whose label names no scene, so the game quits;
		// the saved 4 items are still loaded.
		Play(1, "up");
		Play(1, "jump");
		Play(30);
		Assert.Equal(4, UserData.Instance().GetCollectedItems());
		Assert.True(Engine.quit);
		Assert.Equal("Intro", Application.loadedLevelName);
	}
}
