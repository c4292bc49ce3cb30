/*
 * Exercises the fighter status rules in vs fights through key presses and reads status, HP and MP
 * straight from the Person. It covers which inputs are taken in each state and the down-up-attack
 * command window. It also checks the pum and escape costs, including that each move is refused
 * without its cost.
 */
using UnityEngine;
using Xunit;
using S = Person.PERSON_STATUS;

public class PersonRuleTests : GameTest
{
	[Fact]
	public void StatusTable_AJumpTakesOnlyAJumpAttack_AnAttackCannotJump_AHeldFighterCannotAct()
	{
		Fight(4, "person_kanu", "person_japzol");
		Person kanu = Fighter("person_kanu"), japzol = Fighter("person_japzol");
		// X jumps; Z pressed 0.1s later while airborne must become the jump attack, not a ground
		// attack.
		Press(KeyCode.X);
		Wait(0.1f);
		Press(KeyCode.Z);
		Assert.Equal(S.PERSON_STATUS_JUMP_ATTACK, kanu.mPersonStatus);
		Wait(1.5f);
		// Z attacks first; the X press during the attack must not start a jump, so mJumpState
		// stays 0.
		Press(KeyCode.Z);
		Wait(0.1f);
		Press(KeyCode.X);
		Wait(0.06f);
		Assert.Equal(S.PERSON_STATUS_ATTACK1, kanu.mPersonStatus);
		Assert.Equal(0, kanu.mJumpState);

		Wait(0.5f);
		// Walking into japzol for 1.2s grabs him; the joystick button presses that follow must
		// leave him caught.
		Hold(KeyCode.RightArrow, 1.2f);
		Assert.Equal(S.PERSON_STATUS_CATCHED, japzol.mPersonStatus);
		Press(KeyCode.Joystick1Button0);
		Press(KeyCode.Joystick1Button2);
		Wait(0.1f);
		Assert.Equal(S.PERSON_STATUS_CATCHED, japzol.mPersonStatus);
	}

	[Fact]
	public void CommandBuffer_DownUpAttackWithinHalfASecondIsTheLowHighAttack()
	{
		Fight(4, "person_kanu", "person_zangbi");
		Person kanu = Fighter("person_kanu");
		LowHighCommand();
		Wait(0.1f);
		Assert.Equal(S.PERSON_STATUS_ATTACK_LOWHIGH, kanu.mPersonStatus);
		Wait(1f);

		// A right press between down and up does not break the command.
		Hold(KeyCode.DownArrow, 0.02f);
		Hold(KeyCode.RightArrow, 0.02f);
		Hold(KeyCode.UpArrow, 0.02f);
		Press(KeyCode.Z);
		Wait(0.1f);
		Assert.Equal(S.PERSON_STATUS_ATTACK_LOWHIGH, kanu.mPersonStatus);
		Wait(1f);

		// A 0.5s pause after down lets it expire, so the attack is a plain ATTACK1.
		Hold(KeyCode.DownArrow, 0.02f);
		Wait(0.5f);
		Hold(KeyCode.UpArrow, 0.02f);
		Press(KeyCode.Z);
		Wait(0.1f);
		Assert.Equal(S.PERSON_STATUS_ATTACK1, kanu.mPersonStatus);
	}

	[Fact]
	public void PumCostsTenMp_EscapeCostsFiveHp_BothRefusedBelowTheirCost()
	{
		Fight(4, "person_kanu", "person_zangbi");
		Person kanu = Fighter("person_kanu");
		Press(KeyCode.C);
		Assert.Equal(S.PERSON_STATUS_ATTACK_PUM, kanu.mPersonStatus);
		Assert.Equal(90, kanu.mNowMP);
		Wait(1f);
		// With 9 MP, one short of the cost of 10, pum is refused and nothing is taken.
		kanu.mNowMP = 9;
		Press(KeyCode.C);
		Assert.Equal(S.PERSON_STATUS_STAND, kanu.mPersonStatus);
		Assert.Equal(9, kanu.mNowMP);

		Input.SetKey(KeyCode.Z, true);
		Press(KeyCode.X);
		Input.SetKey(KeyCode.Z, false);
		Assert.Equal(S.PERSON_STATUS_ATTACK_ESCAPE, kanu.mPersonStatus);
		Assert.Equal(95, kanu.mNowHP);
		Wait(1.5f);
		// At exactly 5 HP the escape is refused too, so it needs more HP than its 5-point cost.
		kanu.mNowHP = 5;
		Input.SetKey(KeyCode.Z, true);
		Press(KeyCode.X);
		Input.SetKey(KeyCode.Z, false);
		Wait(0.1f);
		Assert.Equal(S.PERSON_STATUS_STAND, kanu.mPersonStatus);
		Assert.Equal(5, kanu.mNowHP);
	}
}
