/*
 * Covers yupo's SOS attack on a heroine and its effects, then checks that yupo's next grab is a
 * normal one. Also checks when same-side hits land per game mode, and that two heroines never grab
 * each other. The SOS flag is read from the GameController and the effects are found by object
 * name.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void YuposSosCommandOnAHeroine_SparksBlackFlashesAndTheVictimOut()
	{
		Fight(4, "person_yupo", "person_kanu");
		Person kanu = Fighter("person_kanu");
		// Z, Z, right, Z, then C is the sequence that puts yupo into ATTACK_AKUMA.
		Press(KeyCode.Z);
		Press(KeyCode.Z);
		Hold(KeyCode.RightArrow, 0.05f);
		Press(KeyCode.Z);
		Press(KeyCode.C);
		Assert.Equal(Person.PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA, Fighter("person_yupo").mPersonStatus);
		Wait(1f);
		Assert.True(Controller.mIsSOS);
		Assert.True(Active("SOS_ELEC"));
		bool sawBlack = false;
		// The black flash comes and goes, so it is polled 30 times at 0.05s steps instead of
		// checked once.
		for (int i = 0; i < 30; i++)
		{
			Wait(0.05f);
			sawBlack |= Active("SOS_BLACK");
		}
		Assert.True(sawBlack);
		Wait(1f);
		Assert.Equal(0, kanu.mNowHP);
		Assert.False(Active("SOS_ELEC"));
		Wait(3f);
		// After the SOS the victim's sprite is drawn at half alpha.
		Assert.Equal(0.5f, Obj("person_kanu(Clone)").transform.FindChild("person").GetComponent<tk2dSprite>().color.a);
	}

	[Fact]
	public void AfterAnSos_YuposNextGrabIsANormalOne()
	{
		Fight(2, "person_yupo", "", "person_kanu", "person_zangbi");
		Person yupo = Fighter("person_yupo"), zangbi = Fighter("person_zangbi");
		// With AI off, the two bosses stay put, so yupo's movement alone decides whom it reaches.
		Fighter("person_kanu").IsAI = false;
		zangbi.IsAI = false;
		Hold(KeyCode.DownArrow, 0.8f);
		Press(KeyCode.Z);
		Press(KeyCode.Z);
		Hold(KeyCode.RightArrow, 0.05f);
		Press(KeyCode.Z);
		Press(KeyCode.C);
		Wait(1f);
		Assert.True(Active("SOS_ELEC"));
		Wait(7f);
		Hold(KeyCode.UpArrow, 0.5f);
		// Steps right up to 20 times until a grab starts, so the check does not depend on exact
		// walking distance.
		for (int i = 0; i < 20 && !yupo.IsCatchEnemy(); i++) Hold(KeyCode.RightArrow, 0.05f);
		Assert.Equal(Person.PERSON_STATUS.PERSON_STATUS_CATCHED, zangbi.mPersonStatus);
		Wait(3f);
		Assert.False(Active("SOS_ELEC"));
		// zangbi keeps 100 HP and the SOS effect stays off, so this second grab started no SOS.
		Assert.Equal(100, zangbi.mNowHP);
	}

	[Theory]
	[InlineData(1, 100)]
	[InlineData(3, 90)]
	public void TheSameSideNeverHitsInArcadeAndMech_EveryoneHitsInSurvivorAndVs(int mode, int hp)
	{
		Fight(mode, "person_kanu", "person_zangbi");
		// Walking up and diagonally, then only up, brings kanu into line with zangbi before the
		// attack.
		Input.SetAxis("Vertical", 1f);
		Input.SetAxis("Horizontal", 1f);
		Wait(0.15f);
		Input.SetAxis("Horizontal", 0f);
		Wait(0.6f);
		Input.SetAxis("Vertical", 0f);
		Press(KeyCode.Z);
		Wait(0.3f);
		Assert.Equal(hp, Fighter("person_zangbi").mNowHP);
	}

	[Fact]
	public void TwoHeroinesNeverGrabEachOther()
	{
		Fight(4, "person_kanu", "person_zangbi");
		Hold(KeyCode.RightArrow, 1.3f);
		// The two end within 59 units on x, so they are in grab range, yet neither holds the
		// other.
		Assert.InRange(X(Fighter("person_kanu")) - X(Fighter("person_zangbi")), -59f, 59f);
		Assert.False(Fighter("person_kanu").IsCatchEnemy());
		Assert.False(Fighter("person_zangbi").IsCatchEnemy());
	}
}
