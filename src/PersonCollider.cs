/*
 * Handles trigger contacts between fighters according to the other collider's tag. Body contact
 * (PlayerBlock) may start a catch, decided by a random roll. ItemBlock and AttackBlock hits are
 * reported to the Person that was hit. Leaving body contact reports the end of contact. Each
 * side's Person sits two transform levels above its collider.
 */
using UnityEngine;

public class PersonCollider : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// True only when exactly one of the two has one of the three listed object names; in modes up
	/// to GM_BOSS, fighters on the same IsMainPlayer side are rejected first.
	/// </summary>
	bool catchCheck( Person myPerson, Person targetPerson)
	{
		if (SaveLoad.game.GameMode <= GAMEMODE.GM_BOSS && myPerson.IsMainPlayer == targetPerson.IsMainPlayer)
			return false;


		var myIsHero = false;
		var targetIsHero = false;
		if (myPerson.mObjectName == "person_kanu" || myPerson.mObjectName == "person_joun" || myPerson.mObjectName == "person_zangbi") {
			myIsHero = true;
		}else
			myIsHero = false;
		
		if (targetPerson.mObjectName == "person_kanu" || targetPerson.mObjectName == "person_joun" || targetPerson.mObjectName == "person_zangbi") {
			targetIsHero = true;
		}else
			targetIsHero = false;

		if (myIsHero == targetIsHero)
			return false;

		return true;
	}
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "PlayerBlock") {
			var myPerson = gameObject.transform.parent.transform.parent.GetComponent<Person>();
			var targetPerson = other.gameObject.transform.parent.transform.parent.gameObject.GetComponent<Person>();

            // Guards, in order: a missing Person, zero HP, a non-zero jump state, a catchCheck
            // failure, either side already caught, or this fighter riding or already holding an
            // enemy.
            if (myPerson == null || targetPerson == null)
                return;

			if(myPerson.mNowHP == 0 || targetPerson.mNowHP == 0)
				return;

			if (myPerson.mJumpState != 0 || targetPerson.mJumpState != 0)
				return;

			if(catchCheck( myPerson, targetPerson) == false)
				return;
			
			if (myPerson.getPersonStatus () == Person.PERSON_STATUS.PERSON_STATUS_CATCHED || targetPerson.getPersonStatus () == Person.PERSON_STATUS.PERSON_STATUS_CATCHED)
				return;

			if (myPerson.IsRideHorse ()) {
				return;
			}

			if (myPerson.IsCatchEnemy ()) {
				return;
			}
				
			// Random.Range with ints excludes the upper bound, so rand runs from 1 to 1000 and
			// margin is this fighter's chance per mille to win: 80% normally, 50% in GM_HEROINE.
			// Example: rand 650 in GM_HEROINE exceeds 500, so the target catches this fighter.
			int rand = Random.Range(1, 1001);
			var margin = 800;
			if (SaveLoad.game.GameMode==GAMEMODE.GM_HEROINE) {
				margin = 500;
			}

			// Outside GM_HEROINE the roll runs only when this fighter is the main player and the
			// target is not.
			if (SaveLoad.game.GameMode == GAMEMODE.GM_HEROINE || (myPerson.IsMainPlayer && (myPerson.IsMainPlayer != targetPerson.IsMainPlayer))) {
				if (rand <= margin) {
					myPerson.OnTrig (true, targetPerson);
				} else {
					targetPerson.OnTrig (true, myPerson);
				}
			}
		}else if (other.gameObject.tag == "ItemBlock") {
			Person myObject = gameObject.transform.parent.transform.parent.GetComponent<Person>();
			AttackCube attackCube = other.gameObject.GetComponent<AttackCube> ();
			Person attackPerson = attackCube.mOwnPerson;
			if (myObject.getPersonStatus () == Person.PERSON_STATUS.PERSON_STATUS_CATCHED ||
			    attackPerson.getPersonStatus () == Person.PERSON_STATUS.PERSON_STATUS_CATCHED)
				return;
			

			// Riding or holding a catch turns the hit into OnCatchDamaged with code 2 or 1, and
			// this happens before the IsActivePlayer check.
			if (myObject.IsRideHorse () == true) {
				myObject.OnCatchDamaged (2, attackPerson);
				return;
			}

			if (myObject.IsCatchEnemy () == true) {
				myObject.OnCatchDamaged (1, attackPerson);
				return;
			}
			
			if (!myObject.IsActivePlayer || !attackPerson.IsActivePlayer)
				return;
			
			string item_name = other.gameObject.name;
			// Bow, Seohwang and Hahu cubes skip their own thrower, a bomb also hits its owner, and
			// unmatched names only reach the log.
			if (item_name == "BowAttackCube") {
				if (attackPerson != myObject) {
					myObject.OnAttackedTrig (true, attackPerson, other.gameObject.name, "BowArrow");
				}
			} else if (item_name == "BombAttackCube") {
				myObject.OnAttackedTrig (true, attackPerson, other.gameObject.name, "BooBomb");
			} else if (item_name == "SeohwangAttackCube") {
				if (attackPerson != myObject) {
					myObject.OnAttackedTrig (true, attackPerson, other.gameObject.name, "SeohwangSword");
				}
			} else if (item_name == "HahuAttackCube") {
				if (attackPerson != myObject) {
					myObject.OnAttackedTrig (true, attackPerson, other.gameObject.name, "HahudonSword");
				}
			}
			Debug.Log ("아이템 타격받음:" + item_name + "  " + attackPerson.mObjectName + "->" + myObject.mObjectName);
		}else if(other.gameObject.tag == "AttackBlock"){
			var myPerson = gameObject.transform.parent.transform.parent.GetComponent<Person>();
			var targetPerson = other.gameObject.transform.parent.transform.parent.gameObject.GetComponent<Person>();

			if (myPerson.mNowHP == 0 || targetPerson.mNowHP == 0)
				return;
			if (myPerson.getPersonStatus () == Person.PERSON_STATUS.PERSON_STATUS_CATCHED ||
			    targetPerson.getPersonStatus () == Person.PERSON_STATUS.PERSON_STATUS_CATCHED)
				return;
			
			if (myPerson.IsRideHorse () == true) {
				myPerson.OnCatchDamaged (2, targetPerson);
				return;
			}

			if (myPerson.IsCatchEnemy () == true) {
				myPerson.OnCatchDamaged (1, targetPerson);
				return;
			}

			if (SaveLoad.game.GameMode <= GAMEMODE.GM_BOSS) {
				if (!myPerson.IsActivePlayer || !targetPerson.IsActivePlayer)
					return;
			}
			// A throw notifies only the victim; other hits tell the attacker with OnAttackTrig
			// before the victim, and in modes up to GM_BOSS only across IsMainPlayer sides.
			if (other.gameObject.name == "14_Throw") {
				myPerson.OnAttackedTrig (true, targetPerson, other.gameObject.name, string.Empty);
			} else if (SaveLoad.game.GameMode <= GAMEMODE.GM_BOSS) {
				if (myPerson.IsMainPlayer != targetPerson.IsMainPlayer) {
					targetPerson.OnAttackTrig (true, myPerson, other.gameObject.name);
					myPerson.OnAttackedTrig (true, targetPerson, other.gameObject.name, string.Empty);
				}
			}else{
				{
					targetPerson.OnAttackTrig (true, myPerson, other.gameObject.name);
					myPerson.OnAttackedTrig (true, targetPerson, other.gameObject.name, string.Empty);
				}
			}
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "PlayerBlock") {
			var myPerson = gameObject.transform.parent.transform.parent.GetComponent<Person>();
			var targetPerson = other.gameObject.transform.parent.transform.parent.gameObject.GetComponent<Person>();

			// Only the main player leaving an opponent reports OnTrig(false), matching the
			// non-heroine condition for starting a catch.
			if (myPerson.IsMainPlayer && (myPerson.IsMainPlayer != targetPerson.IsMainPlayer)) {
				myPerson.OnTrig (false, targetPerson);
			}
		}
	}
}
