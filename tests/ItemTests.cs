/*
 * Checks, in vs fights against kanu, that each thrower's item lowers the target's HP by a fixed
 * amount while the thrower keeps full HP. Also checks the timing of huger's chain. Each Fight call
 * reloads the scene, so HP resets between cases.
 */
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
	[Fact]
	public void EachThrownItemHitsWithItsDamage_AndNotItsThrower()
	{
		Fight(4, "person_bow", "person_kanu");
		Input.SetKey(KeyCode.DownArrow, true);
		Press(KeyCode.X);
		Input.SetKey(KeyCode.DownArrow, false);
		Wait(1f);
		// 90 from a start of 100 means the arrow dealt 10.
		Assert.Equal(90, Fighter("person_kanu").mNowHP);
		Assert.Equal(100, Fighter("person_bow").mNowHP);

		Fight(4, "person_boo", "person_kanu");
		MoveSecondPlayer(-1f, 0.4f);
		LowHighCommand();
		Wait(5.5f);
		Assert.Equal(50, Fighter("person_kanu").mNowHP);

		Fight(4, "person_seohwang", "person_kanu");
		LowHighCommand();
		Wait(2f);
		Assert.Equal(75, Fighter("person_kanu").mNowHP);
		Assert.Equal(100, Fighter("person_seohwang").mNowHP);

		Fight(4, "person_hahudon", "person_kanu");
		MoveSecondPlayer(-1f, 0.2f);
		Press(KeyCode.Z);
		Wait(0.5f);
		Assert.Equal(75, Fighter("person_kanu").mNowHP);
	}

	[Fact]
	public void HugersPumThrowsItsChain_GoneAfterItsLifetime()
	{
		Fight(4, "person_huger", "person_kanu");
		Press(KeyCode.C);
		// Pum takes its 10 MP as soon as it is pressed. The chain appears within 0.45s and is gone
		// by 1.15s.
		Assert.Equal(90, Fighter("person_huger").mNowMP);
		Assert.False(Active("HugerChain(Clone)"));
		Wait(0.45f);
		Assert.True(Active("HugerChain(Clone)"));
		Wait(0.7f);
		Assert.False(Active("HugerChain(Clone)"));
	}
}
