/*
 * Trigger hitbox that sends OnAttackSuccess to its parent object whenever any collider enters it.
 */
using UnityEngine;

public class AttackCube : MonoBehaviour
{
    private GameObject mParentObj;
    public Person mOwnPerson { get; set; }

	// Use this for initialization
	void Start () 
    {
        mParentObj = transform.parent.gameObject;
	}

    void OnTriggerEnter(Collider other)
    {
        mParentObj.SendMessage("OnAttackSuccess");
    }
}
