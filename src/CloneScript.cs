/*
 * Keeps a translucent copy of the sibling "person" sprite: Start finds that child of its parent
 * and drops this sprite to 0.1 alpha, and FixedUpdate copies visibility, sprite collection, sprite
 * id and horizontal flip each tick. Its local y is set to minus the sum of the parent Person's
 * base, jump, air-tween and hack heights, plus 3.
 */
using UnityEngine;

public class CloneScript : MonoBehaviour {

	private GameObject mPersonGameObject;
	private tk2dSpriteAnimator mPersonAni;
	private tk2dSprite mPersonSprite;

    private tk2dSpriteAnimator myAni;
	private tk2dSprite mySprite;

	private Person personObject;
	
	/// <summary>
	/// Last copied values; comparing against them skips reassigning an unchanged collection or
	/// sprite. Because oldSpriteId starts at 0, a person sprite id of 0 is not copied until it
	/// changes.
	/// </summary>
	private int oldSpriteId = 0;
	private string oldSpriteName = string.Empty;
	private string oldCollection = string.Empty;

	private Vector3 oldScale = new Vector3(0.0f, 0.0f, 0.0f);

	void Start () {
		
		if( transform.parent == null) return;
		
		mPersonGameObject = transform.parent.gameObject.transform.FindChild("person").gameObject;
		
		if(mPersonGameObject == null) return;
		
		personObject = transform.parent.gameObject.GetComponent<Person>();
		
		mPersonAni = mPersonGameObject.GetComponent<tk2dSpriteAnimator>();
		mPersonSprite = mPersonGameObject.GetComponent<tk2dSprite>();
		
        myAni = gameObject.GetComponent<tk2dSpriteAnimator>();
		mySprite = gameObject.GetComponent<tk2dSprite>();
		
		Color col = mySprite.color;
		col.a = 0.1f;
		mySprite.color = col;
		
		Vector3 scale = gameObject.transform.localScale;
		// Only the y scale is reset to 1; x is left as it is.
		scale.y = 1.0f;
		gameObject.transform.localScale = scale;
	}
	
	void FixedUpdate () {

        // Both checks cover Start having returned early, which leaves the person reference unset.
        if (mPersonGameObject == null) return;
        if (mPersonGameObject.gameObject == null) return;

        MeshRenderer mrPerson = mPersonGameObject.gameObject.GetComponent<MeshRenderer>();
        MeshRenderer myMr = gameObject.GetComponent<MeshRenderer>();

        
        myMr.enabled = mrPerson.enabled;

		if(oldCollection != mPersonSprite.Collection.name)
		{
			oldCollection = mPersonSprite.Collection.name;
			mySprite.Collection = mPersonSprite.Collection;
		}
		
		if(oldSpriteId != mPersonSprite.spriteId)
		{
			oldSpriteId = mPersonSprite.spriteId;
			mySprite.SetSprite(oldSpriteId);
		}	
		
		Vector3 curScal = mPersonSprite.scale;
		
		if(curScal.x != oldScale.x)
		{
			oldScale.x = curScal.x;	
			
			// A non-positive x scale is treated as flipped; since oldScale.x starts at 0, the
			// first tick sets the flip unless the scale is exactly 0.
			if(curScal.x > 0.0f)
				mySprite.FlipX = false;
			else
				mySprite.FlipX = true;		
		}	

        gameObject.transform.localPosition = new Vector3(0.0f, (-personObject.mBaseYPos - personObject.mNowJumpPos - personObject.mNowAirtweenPos - personObject.mNowHackHeight + 3.0f), 0.0f);
	}
}
