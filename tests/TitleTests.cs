/*
 * Covers the title flow from scene 0: the logo, the caution screen, then the title with its
 * blinking prompt. It also covers the mode choice, where survivor and vs unlock only after an
 * arcade clear, and the player-count button that saves the choice and loads a select scene. The
 * last test writes and reads the save file directly, including a corrupt one.
 */
using Example;
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void LogoCautionThenTitleWithBlinkingPrompt_EscapeReturnsToModeChoice()
	{
		Title();
		Wait(1f);
		// The logo shows for about the first 3s, then the caution screen until about 5.3s, when
		// the title appears.
		Assert.True(Active("logo"));
		Assert.False(Active("caution"));
		Wait(2f);
		Assert.True(Active("caution"));
		Assert.False(Active("logo"));
		Wait(1.9f);
		Assert.False(Active("title"));
		Wait(0.4f);
		Assert.True(Active("title"));
		Assert.False(Active("caution"));
		// The intro sound is checked through the Debug lines gathered in log.
		Assert.Contains("[sound] SndIntroLogin", log);
		Wait(0.5f);
		bool prompt = Active("ClickToStart");
		Wait(0.5f);
		// The prompt is sampled half a second apart to prove it blinks.
		Assert.NotEqual(prompt, Active("ClickToStart"));

		Click("ClickToStartArea");
		Click("ModeArcade");
		Assert.True(Active("PLAYER1"));
		Assert.False(Active("ModeArcade"));
		Press(KeyCode.Escape);
		Assert.True(Active("ModeArcade"));
		Assert.False(Active("PLAYER1"));
	}

	[Fact]
	public void SurAndVsOpenOnlyAfterTheArcadeIsCleared()
	{
		Title();
		Wait(5.5f);
		Click("ClickToStartArea");
		Assert.True(Active("ModeSurOff"));
		// Host.Click returns false when no such button is active, so locked modes cannot be
		// entered.
		Assert.False(Host.Click("ModeSurOn"));
		Assert.False(Host.Click("ModeVsOn"));

		// A save with IsClear set, loaded into scene 0, unlocks survivor and vs.
		Load(0, g => g.IsClear = 1);
		Wait(5.5f);
		Click("ClickToStartArea");
		Assert.False(Active("ModeSurOff"));
		Click("ModeVsOn");
		Assert.True(Active("PLAYER2"));
		// Vs offers the two-player button but not the AI one.
		Assert.False(Active("PLAYER1AI"));
	}

	[Fact]
	public void PlayerCountButtonSavesTheChoiceAndLoadsThatModesSelectScreen()
	{
		Title();
		Wait(5.5f);
		Click("ClickToStartArea");
		Click("ModeMechOn");
		Click("PLAYER1AI");
		Wait(0.1f);
		Assert.Equal(2, Player.SceneIndex);
		Game saved = Saved();
		// PLAYER1AI saves select mode 3, with player 2 as the AI and player 1 not.
		Assert.Equal(3, saved.PlayerSelectMode);
		Assert.False(saved.IsPlayer1AI);
		Assert.True(saved.IsPlayer2AI);
	}

	[Fact]
	public void SaveRoundTripsAndACorruptFileKeepsTheDefaults()
	{
		SaveLoad.game = new Game { GameMode = 3, Player1Char = "person_joun", IsClear = 1, gameMoney = 777, lock_yupo = "person_yupo" };
		SaveLoad.Save();
		SaveLoad.game = new Game();
		SaveLoad.Load();
		Assert.Equal(3, SaveLoad.game.GameMode);
		Assert.Equal("person_joun", SaveLoad.game.Player1Char);
		Assert.Equal(777, SaveLoad.game.gameMoney);
		Assert.Equal("person_yupo", SaveLoad.game.lock_yupo);

		// A truncated XML save makes Load keep the values of the fresh Game: StageNum 1 and 50000
		// money.
		File.WriteAllText(Application.persistentDataPath + "/IROKE_DEMO.sav", "<Game><StageNum>x");
		SaveLoad.game = new Game();
		SaveLoad.Load();
		Assert.Equal(1, SaveLoad.game.StageNum);
		Assert.Equal(50000, SaveLoad.game.gameMoney);
	}
}
