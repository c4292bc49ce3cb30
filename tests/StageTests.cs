/*
 * Checks what happens when a fight ends in each game mode. Arcade stages advance and the fourth
 * clear opens the ending scene. Mech and survivor return to their select screens. Vs shows the
 * winner's banner, and losing every life gives game over. DefeatEnemies zeroes HP and calls
 * SetDeath, then waits for the outcome, and the assertions read scene index, saved state and
 * fighter poses.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	// Knocks every enemy out; each is handed to the GameController when its body lands.
	static void DefeatEnemies()
	{
		// ToList takes a snapshot first, since Enemies is a lazy query over the live objects that
		// the deaths change.
		foreach (Person enemy in Enemies().ToList())
		{
			enemy.mNowHP = 0;
			enemy.SetDeath();
		}
		Wait(3f);
	}

	static void AssertVictoryPose(Person winner)
	{
		Assert.Equal(Person.PERSON_STATUS.PERSON_STATUS_VICTORY, winner.mPersonStatus);
		Assert.Equal("Victory", winner.transform.FindChild("person").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
	}

	[Fact]
	public void ArcadeStageClearLoadsTheNextStage_StageFourClearOpensTheEnding()
	{
		Fight(1, "person_kanu");
		DefeatEnemies();
		Assert.Empty(Enemies());
		Assert.True(Active("StageClear"));
		AssertVictoryPose(Fighter("person_kanu"));
		Wait(4f);
		Assert.Equal(5, Player.SceneIndex);
		// The clear saved stage 2, and the reloaded scene spawns stage 2's four enemies in this
		// order.
		Assert.Equal(2, Saved().StageNum);
		Assert.Equal(new[] { "person_boo", "person_catchman", "person_japzol", "person_huger" }, Enemies().Select(e => e.mObjectName));
		Assert.True(Active("Stage2Alert"));

		Load(5, g => { g.GameMode = 1; g.StageNum = 4; g.Player1Char = "person_joun"; g.Boss4Char = "person_yupo"; });
		Wait(0.1f);
		// With joun as player in stage 4, the "clone" object is present and "shadow" is not.
		Assert.True(Active("clone"));
		Assert.False(Active("shadow"));
		DefeatEnemies();
		Wait(4f);
		Assert.Equal(6, Player.SceneIndex);
		// Clearing stage 4 loads scene 6. It saves IsClear 1 and resets StageNum to 1, and the
		// ending opens with a 0.5s fade.
		Assert.Equal(1, Saved().IsClear);
		Assert.Equal(1, Saved().StageNum);
		Wait(0.2f);
		Assert.Equal("enter Fade 0.5s", Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.LastTransition);
	}

	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	public void MechAndSurvivorClearReturnToTheirSelectScreen(int mode)
	{
		// Bosses boo and bow are passed; Fight pads the remaining slots with empties.
		Fight(mode, "person_kanu", "", "person_boo", "person_bow");
		DefeatEnemies();
		Assert.True(Active("StageClear"));
		Wait(4f);
		Assert.Equal(mode, Player.SceneIndex);
	}

	[Fact]
	public void VsEndsWithTheWinnersBannerThenTheVsSelect()
	{
		Fight(4, "person_kanu", "person_zangbi");
		Person kanu = Fighter("person_kanu");
		// With no lives left kanu does not come back, so zangbi wins.
		kanu.mLife = 0;
		kanu.mNowHP = 0;
		kanu.SetDeath();
		Wait(5.1f);
		Assert.True(Active("win2p"));
		Assert.False(Active("win1p"));
		AssertVictoryPose(Fighter("person_zangbi"));
		Assert.Equal(Person.PERSON_STATUS.PERSON_STATUS_DEATH, kanu.mPersonStatus);
		Wait(4f);
		Assert.Equal(4, Player.SceneIndex);
	}

	[Fact]
	public void GameOverWhenEveryPlayerIsOutOfLives()
	{
		Fight(1, "person_kanu", "person_joun");
		foreach (Person p in new[] { Fighter("person_kanu"), Fighter("person_joun") })
		{
			p.mLife = 0;
			p.mNowHP = 0;
			p.SetDeath();
		}
		Wait(5.1f);
		// Both continue prompts show while the fight scene stays loaded; 4s later the title scene
		// loads.
		Assert.True(Active("LeftContinue") && Active("RightContinue"));
		Assert.Equal(5, Player.SceneIndex);
		Wait(4f);
		Assert.Equal(0, Player.SceneIndex);
	}
}
