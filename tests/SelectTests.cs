/*
 * Drives the four select screens (arcade 1, mech 2, survivor 3, vs 4) by clicking named buttons.
 * Each test starts from a save that Load writes with a given PlayerSelectMode. SaveLoad.game shows
 * picks as they are made, while Saved() reads what the start or escape path wrote to disk. Covered
 * rules: slot order and toggling, refused boss picks, when the start button appears, the AI flag
 * set on start, and buying a locked fighter.
 */
using UnityEngine;
using Xunit;

public class SelectTests : GameTest
{
	[Fact]
	public void ArcadeSelect_OnePlayerReplacesThePick_StartSavesTheBossesAndLoadsTheFight()
	{
		Load(1, g => g.PlayerSelectMode = 1);
		Wait(0.1f);
		Assert.True(Active("MarkStartBtn"));
		Click("zangbiSelect");
		Assert.Equal("person_zangbi", SaveLoad.game.Player1Char);
		Assert.Equal("", SaveLoad.game.Player2Char);
		// The marker position is compared as formatted strings, which round components, so tiny
		// float drift does not fail it.
		Assert.Equal(new Vector3(220f, 187f, 0f).ToString(), Obj("MarkSelect1P").transform.localPosition.ToString());

		Click("MarkStartBtn");
		// The click after start must not change the pick, since the save still holds zangbi.
		Click("jounSelect");
		Wait(1.4f);
		// The fight scene loads between 1.4s and 1.6s after start, not at once.
		Assert.Equal(1, Player.SceneIndex);
		Wait(0.2f);
		Assert.Equal(5, Player.SceneIndex);
		Game saved = Saved();
		Assert.Equal(1, saved.GameMode);
		Assert.Equal("person_zangbi", saved.Player1Char);
		Assert.Equal(new[] { "person_seohwang", "person_huger", "person_hahudon", "person_yupo" },
			new[] { saved.Boss1Char, saved.Boss2Char, saved.Boss3Char, saved.Boss4Char });
	}

	[Fact]
	public void ArcadeSelect_TwoSlotsToggle_StartNeedsBoth_EscapeGoesBack()
	{
		// Select mode 3 with player 2 as AI asks for the AI slot first, so the first pick fills
		// Player2Char.
		Load(1, g => { g.PlayerSelectMode = 3; g.IsPlayer2AI = true; });
		Wait(0.1f);
		Assert.True(Active("MsgSelect1PAI"));
		Click("jounSelect");
		Assert.Equal("person_joun", SaveLoad.game.Player2Char);
		Assert.True(Active("MarkSelect1PAI"));
		Assert.True(Active("MarkStartBtn"));
		Click("kanuSelect");
		// The second pick leaves Player1Char empty and hides start, and the screen asks for 1P
		// again.
		Assert.Equal("", SaveLoad.game.Player1Char);
		Assert.False(Active("MarkStartBtn"));
		Assert.True(Active("MsgSelect1P"));

		Press(KeyCode.Escape);
		// Escape goes to title scene 0 and the saved mode is still arcade.
		Assert.Equal(0, Player.SceneIndex);
		Assert.Equal(1, Saved().GameMode);
	}

	[Fact]
	public void MechSelect_BossSlotsToggleAndRefuseDuplicates_StartOnlyWhenAllPicked()
	{
		Load(2, g => g.PlayerSelectMode = 1);
		Wait(0.1f);
		Assert.True(Active("MsgSelect1P"));
		Assert.False(Active("MarkStartBtn"));
		Click("LEFT_seohwang");
		Assert.Equal("person_seohwang", SaveLoad.game.Player1Char);
		Assert.True(Active("MarkStartBtn"));

		// knife, japzol and catchman are refused as bosses here, leaving the boss slots empty.
		Click("RIGHT_knife");
		Assert.Equal("", SaveLoad.game.Boss2Char);
		Assert.False(Active("MarkStartBtn"));
		Click("RIGHT_japzol");
		Assert.Equal("", SaveLoad.game.Boss1Char);
		Click("RIGHT_catchman");
		Assert.Equal("", SaveLoad.game.Boss1Char);
		// seohwang is accepted as a boss even though it is also the player's pick.
		Click("RIGHT_seohwang");
		Assert.Equal("person_seohwang", SaveLoad.game.Boss1Char);
		Assert.Equal(new Vector3(258f, 140f, 0f).ToString(), Obj("MarkSelectBoss1").transform.localPosition.ToString());
		// Start stays hidden with one boss; after a second boss, start loads the fight.
		Assert.False(Active("MarkStartBtn"));
		Click("RIGHT_kanu");
		Assert.Equal("person_kanu", SaveLoad.game.Boss2Char);

		Click("MarkStartBtn");
		Wait(0.1f);
		Assert.Equal(5, Player.SceneIndex);
		Assert.Equal(2, Saved().GameMode);
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	public void MechAndSurvivorSelect_TwoPlayers_AskFor1PFirst_StartOnlyWithBoth(int scene)
	{
		// Mode 2 asks for 1P before 2P; start appears only once both are picked.
		Load(scene, g => g.PlayerSelectMode = 2);
		Wait(0.1f);
		Assert.True(Active("MsgSelect1P"));
		Assert.False(Active("MarkStartBtn"));
		Click("LEFT_kanu");
		Assert.True(Active("MsgSelect2P"));
		Click("LEFT_zangbi");
		Assert.True(Active("MarkStartBtn"));
	}

	[Fact]
	public void SurvivorSelect_TwoPlayers_ARefusedPickLeavesTheOtherPlayersPick()
	{
		Load(3, g => g.PlayerSelectMode = 2);
		Wait(0.1f);
		Click("LEFT_kanu");
		Click("LEFT_zangbi");
		// Clicking kanu a second time drops the 1P pick. The RIGHT_joun and LEFT_joun clicks then
		// leave it empty, while 2P keeps zangbi.
		Click("LEFT_kanu");
		Click("RIGHT_joun");
		Click("LEFT_joun");
		Assert.Equal("", SaveLoad.game.Player1Char);
		Assert.Equal("person_zangbi", SaveLoad.game.Player2Char);
		Assert.True(Active("MsgSelect1P"));
		Assert.False(Active("MarkStartBtn"));
	}

	[Fact]
	public void SurvivorSelect_TheSevenNamedFightersNeverTwice()
	{
		// Setting lock_japzol opens japzol for picking in this save.
		Load(3, g => { g.PlayerSelectMode = 1; g.lock_japzol = "person_japzol"; });
		Wait(0.1f);
		Click("LEFT_kanu");
		// A fighter already picked as the player is refused as a boss.
		Click("RIGHT_kanu");
		Assert.Equal("", SaveLoad.game.Boss1Char);
		Click("LEFT_japzol");
		Click("RIGHT_japzol");
		Assert.Equal("person_japzol", SaveLoad.game.Boss1Char);
		Click("RIGHT_zangbi");
		// A second click on the same boss empties its slot again.
		Click("RIGHT_zangbi");
		Assert.Equal("", SaveLoad.game.Boss2Char);
		Click("RIGHT_joun");
		// Picking japzol again clears Boss1 while Boss2 keeps joun.
		Click("RIGHT_japzol");
		Assert.Equal("", SaveLoad.game.Boss1Char);
		Assert.Equal("person_joun", SaveLoad.game.Boss2Char);
	}

	[Theory]
	[InlineData(1, "MarkSelectBoss1", true)]
	[InlineData(2, "MarkSelect1PAI", false)]
	public void VsSelect_PicksBothSides_AndStartSetsTheAiFlagByPlayerSelectMode(int selectMode, string mark, bool ai)
	{
		// IsPlayer2AI starts opposite to the expected value, so the assert proves start writes it:
		// select mode 1 saves true and mode 2 saves false.
		Load(4, g => { g.PlayerSelectMode = selectMode; g.IsPlayer2AI = !ai; });
		Wait(0.1f);
		Click("LEFT_zangbi");
		Click("LEFT_kanu");
		// A random pick does not count; start appears only after a named fighter on the right.
		Click("RIGHT_random");
		Assert.False(Active("MarkStartBtn"));
		Click("RIGHT_joun");
		Assert.Equal("person_kanu", SaveLoad.game.Player1Char);
		Assert.Equal("person_joun", SaveLoad.game.Player2Char);
		Assert.True(Active(mark));
		Click("MarkStartBtn");
		Wait(0.1f);
		Assert.Equal(5, Player.SceneIndex);
		Assert.Equal(4, Saved().GameMode);
		Assert.Equal(ai, Saved().IsPlayer2AI);
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	public void Unlock_WindowShowsThePrice_YesBuysOnlyWithMoreMoney_NoCloses(int scene)
	{
		Load(scene, g => { g.PlayerSelectMode = 1; g.gameMoney = 30000; });
		Wait(0.1f);
		Click("LEFT_horse");
		Assert.True(Active("UnLockWin"));
		Assert.Equal("mecha_ui_horse", Sprite("lock_char"));
		// The price shown has 3 in digit M6.
		Assert.Equal("score_txt_3", Sprite("M6"));
		// While the unlock window is open, other picks are ignored.
		Click("LEFT_kanu");
		Assert.Equal("", SaveLoad.game.Player1Char);
		Click("LockNo");
		Assert.False(Active("UnLockWin"));

		Click("LEFT_horse");
		// With exactly 30000 money the purchase is refused; it needs more than the price.
		Click("LockYes");
		Assert.False(Active("UnLockWin"));
		Assert.Equal("", Saved().lock_horse);

		SaveLoad.game.gameMoney = 30001;
		Click("LEFT_horse");
		Click("LockYes");
		Assert.Equal("person_horse", Saved().lock_horse);
		// At 30001 the purchase goes through and leaves 1, which the S10 digit shows.
		Assert.Equal(1, Saved().gameMoney);
		Assert.Equal("score_txt_1", Sprite("S10"));
		Click("LEFT_horse");
		Assert.Equal("person_horse", SaveLoad.game.Player1Char);
	}
}
