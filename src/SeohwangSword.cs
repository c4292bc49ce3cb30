/*
 * Animates a thrown weapon. The parent object slides along x at nThrowSpeed in the direction given
 * by the sprite's flip, while airTweenProc raises and drops the sprite's local y and the sprite
 * spins by angle each step. Once the arc lands it stops, swaps sprite and turns its attack cube
 * upright; it is destroyed 1.5 s after Start.
 */
using UnityEngine;

public class SeohwangSword : MonoBehaviour {
	GameObject attackCubeObj;

	float airtweenCurr;
	const float airtweenMax = 7;
	const float airtweenIncValue = 1;
	int tweenStatus;
	float nThrowSpeed;
	GameObject mParentObj;
	tk2dSprite mySprite;
	public float angle;
	float nowAngle;
	bool bAttackSuccess;
	bool bIsRight=true;
	float airtweenInc =7;

	Vector3 vParentPos;
	Vector3 vLocalPos;

	public Person mOwnPerson { get; set; }

	void OnAttackSuccess(){		
    }

	/// <summary>
	/// From 50, the height rises by 7, 6, …, 1 to 78, then falls by 0, 1, 2, … and reaches 0 after
	/// 12 decrements. State 3 follows after about 23 steps in all, and FixedUpdate then stops
	/// moving the weapon.
	/// </summary>
	void airTweenProc(){
		switch (tweenStatus) {
		case 0:			
			if (airtweenInc > 0) {
				airtweenCurr += airtweenInc;
				airtweenInc -= 1;
				if( airtweenInc<0)
					airtweenInc = 0;

			}else{					
				airtweenInc = 0;
				tweenStatus = 1;
			}
			break;
		case 1:
			tweenStatus = 2;
			break;
		case 2:
			if (airtweenCurr > 0) {
				airtweenCurr -= airtweenInc;
				airtweenInc += 1;

				if( airtweenCurr<0)
					airtweenCurr = 0;

			}else{
				airtweenCurr = 0;
				airtweenInc = 7;
				tweenStatus = 3;
			}
			break;
		case 3:
			mySprite.SetSprite ("seohwang_axe_2");
			transform.rotation = Quaternion.Euler (0, 0, 0);
			tweenStatus = 3;	//떨어지고 무꾸리해서 그대로
			attackCubeObj.transform.rotation = Quaternion.Euler (0, 0, 90);
			break;
		case 4:
			break;
		}
	}
	// Use this for initialization
	void Start () {		
		mySprite = gameObject.GetComponent<tk2dSprite> ();
		attackCubeObj = transform.FindChild ("SeohwangAttackCube").gameObject;
		AttackCube atkCube = attackCubeObj.GetComponent<AttackCube> ();
		// Start copies mOwnPerson to the cube only once, so it must be set before Start runs.
		atkCube.mOwnPerson = mOwnPerson;

		mParentObj = transform.parent.gameObject;

		bIsRight = !mySprite.FlipX;

		vParentPos = mParentObj.transform.position;
		vLocalPos = gameObject.transform.localPosition;
		mParentObj.transform.position = vParentPos;

		airtweenCurr = 50;
		airtweenInc = 7;
		tweenStatus = 0;
		nThrowSpeed = 2000;
		mySprite = gameObject.GetComponent<tk2dSprite> ();
		mySprite.SetSprite ("seohwang_axe_1");


		Invoke( "InvokeDestroy" , 1.5f);
	}

	void InvokeDestroy()
	{
		Destroy( gameObject );
	}

	void FixedUpdate()
	{
		airTweenProc();

		if (tweenStatus > 2)
			return;

		if (bIsRight) {
			vParentPos.x += nThrowSpeed * Time.deltaTime;
		} else {			
			vParentPos.x -= nThrowSpeed * Time.deltaTime;
		}
		vLocalPos.y = (Mathf.RoundToInt(airtweenCurr));				

		mParentObj.transform.position = vParentPos;
		gameObject.transform.localPosition = vLocalPos;

		nowAngle += angle;
		transform.rotation = Quaternion.Euler (0, 0, nowAngle);
		nowAngle %= 360;
	}
}
