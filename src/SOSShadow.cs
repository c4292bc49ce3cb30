/*
 * Each frame the shadow shows or hides with the parent Person's warp flag and copies the sibling
 * "person" sprite's flip. It walks its own x toward the parent's x, taking y and z from the
 * parent.
 */
using UnityEngine;

/// <summary>
/// Trailing shadow that follows the fighter along x at flowerSpeed units per second and is visible
/// only while bNowWarping.
/// </summary>
public class SOSShadow : MonoBehaviour {
	 GameObject mPersonGameObject;
    GameObject mParentObj;
    Person personObject;
	tk2dSpriteAnimator mPersonAni;
	public float flowerSpeed;
	Vector3 vInitPos;

	tk2dSprite mPersonSprite;
	tk2dSprite mySprite;

	float nextTime=0;

    // Use this for initialization
    void Start () {
        mParentObj = transform.parent.gameObject;
        mPersonGameObject = mParentObj.transform.FindChild("person").gameObject;
        if (mPersonGameObject == null)
            return;

        Debug.Log("mPersonGameObject:" + mPersonGameObject);

        personObject = transform.parent.gameObject.GetComponent<Person>();
        mPersonAni = mPersonGameObject.GetComponent<tk2dSpriteAnimator>();
	
		mPersonSprite = mPersonGameObject.GetComponent<tk2dSprite> ();
		// vInitPos.x is the shadow's lagging x; it starts at the parent's position.
		vInitPos = mParentObj.transform.position;
		mySprite = gameObject.GetComponent<tk2dSprite> ();
	}

    // Update is called once per frame
    void Update () {
        if (personObject.bNowWarping)
        {
            MeshRenderer msh = GetComponent<MeshRenderer>();
            msh.enabled = true;
        }
        else
        {
            MeshRenderer msh = GetComponent<MeshRenderer>();
            msh.enabled = false;
        }


        mySprite.FlipX = mPersonSprite.FlipX;
		
		float bgGroupX = mParentObj.transform.position.x;		

		float dis = Mathf.Abs(bgGroupX - vInitPos.x); 

		// Moves toward the parent in the facing direction given by the sign of the person sprite's
		// scale.x. Once level with or past the parent, the shadow hides, overriding the warp check
		// above. Example: flowerSpeed 300 at 0.02 s per frame advances 6 units.
		if(mPersonSprite.scale.x >0){
			if(bgGroupX>vInitPos.x){
				vInitPos.x += flowerSpeed*Time.deltaTime;
			}else{
                MeshRenderer msh = GetComponent<MeshRenderer>();
                msh.enabled = false;
			}
		}


		if( mPersonSprite.scale.x <0 )			
		{
			if(bgGroupX<vInitPos.x){
				vInitPos.x -= flowerSpeed*Time.deltaTime;
			}else{
                MeshRenderer msh = GetComponent<MeshRenderer>();
                msh.enabled = false;
			}
		}

		Vector3 curr = mParentObj.transform.position;
		curr.x = vInitPos.x;
		transform.position = curr;
    }
}
