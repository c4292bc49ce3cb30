/*
 * Tests pausing with Escape and the pause menu's restart and title buttons, plus Alt+Return for
 * full screen. It also covers HUD details: the money cap and its digit sprites, the stage banner's
 * grow-in and hide, and the blinking pointer shown after an enemy group dies.
 */
using UnityEngine;
using Xunit;

public class PauseAndHudTests : GameTest
{
	[Fact]
	public void EscapeStopsPlayAndInput_TheMenuRestartsOrGoesToTheTitle_AltReturnTogglesFullScreen()
	{
		Fight(1, "person_kanu");
		Person kanu = Fighter("person_kanu");
		Press(KeyCode.Escape);
		Wait(0.1f);
		Assert.True(Active("RoomMenu"));
		float time = Time.time, x = X(kanu);
		Hold(KeyCode.RightArrow, 0.5f);
		// While paused, neither game time nor kanu's position moves, even though input is held.
		Assert.Equal(time, Time.time);
		Assert.Equal(x, X(kanu));
		Press(KeyCode.Escape);
		Assert.False(Active("RoomMenu"));
		Hold(KeyCode.RightArrow, 0.5f);
		Assert.True(X(kanu) > x);

		Click("TriBtnArea");
		Click("RestartYes");
		Wait(0.6f);
		Assert.Equal(5, Player.SceneIndex);
		// A restart reloads scene 5 with kanu back at his start x of 350.
		Assert.Equal(350f, X(Fighter("person_kanu")));

		Press(KeyCode.Escape);
		Click("GotoTitleYes");
		Wait(0.6f);
		Assert.Equal(0, Player.SceneIndex);

		Fight(1, "person_kanu");
		// Alt stays held across both Return presses, so each press toggles the flag.
		Input.SetKey(KeyCode.LeftAlt, true);
		Press(KeyCode.Return);
		Assert.True(Screen.fullScreen);
		Press(KeyCode.Return);
		Input.SetKey(KeyCode.LeftAlt, false);
		Assert.False(Screen.fullScreen);
	}

	[Fact]
	public void MoneyDigitsAreCapped_BannersGrowInAndHide_ThePointerBlinksAfterAGroup()
	{
		Fight(1, "person_kanu");
		SaveLoad.game.gameMoney = 1234567890;
		Wait(0.1f);
		// 1234567890 is clamped to 1000000000, so the leading digit sprite M1 shows 1 and the
		// last, M10, shows 0.
		Assert.Equal(1000000000, SaveLoad.game.gameMoney);
		Assert.Equal("score_txt_1", Sprite("M1"));
		Assert.Equal("score_txt_0", Sprite("M10"));

		Fight(1, "person_kanu");
		Transform alert = Obj("Stage1Alert").transform;
		// Shortly after the fight starts, the banner is part-way through growing.
		Assert.InRange(alert.localScale.y, 0.01f, 0.99f);
		Wait(0.4f);
		Assert.Equal(1f, alert.localScale.y);
		Wait(3.6f);
		Assert.False(Active("Stage1Alert"));

		Person japzol = Fighter("person_japzol");
		japzol.mNowHP = 0;
		japzol.SetDeath();
		Wait(2f);
		Assert.True(Active("ArrowUI"));
		MeshRenderer finger = Obj("ArrowUI").GetComponent<MeshRenderer>();
		// The pointer's renderer state is sampled and compared half a second later to prove it
		// blinks.
		bool shown = finger.enabled;
		Wait(0.5f);
		Assert.NotEqual(shown, finger.enabled);
		Wait(3f);
		Assert.False(Active("ArrowUI"));
	}
}
