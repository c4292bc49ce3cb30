/*
 * Holds a damage amount on its object, with no behaviour.
 */
using UnityEngine;

public class AttackDamage : MonoBehaviour {

	public int Damage;

}
