using UnityEngine;

/// <summary>
/// person_hahudon's thrown sword: the parent moves horizontally in the facing direction and is
/// removed after 1.2 s for mType 1 (low-high throw) or 0.2 s for mType 2 (attack-1 slash), when
/// Person shows the held sword again.
/// </summary>
public class HahuThrowSword : MonoBehaviour {
	GameObject attackCubeObj;

	float nThrowSpeed;
	GameObject mParentObj;
	tk2dSprite mySprite;
	bool bIsRight=true;

	Vector3 vParentPos;

	public Person mOwnPerson { get; set; }
	public int mType;

	void OnAttackSuccess(){
	}

	// Use this for initialization
	void Start () {
		mySprite = gameObject.GetComponent<tk2dSprite> ();
		attackCubeObj = transform.FindChild ("HahuAttackCube").gameObject;
		AttackCube atkCube = attackCubeObj.GetComponent<AttackCube> ();
		// mOwnPerson must be set before Start so the hit cube knows its thrower.
		atkCube.mOwnPerson = mOwnPerson;

		mParentObj = transform.parent.gameObject;

		bIsRight = !mySprite.FlipX;

		vParentPos = mParentObj.transform.position;
		nThrowSpeed = 2000;

		if (mType == 1) {
			Invoke( "InvokeDestroy" , 1.2f);
		} else {
			Invoke( "InvokeDestroy" , 0.2f);
		}
	}

	void InvokeDestroy()
	{
		Destroy( mParentObj );
	}

	void FixedUpdate()
	{
		if (bIsRight) {
			vParentPos.x += nThrowSpeed * Time.deltaTime;
		} else {
			vParentPos.x -= nThrowSpeed * Time.deltaTime;
		}
		mParentObj.transform.position = vParentPos;
	}
}
