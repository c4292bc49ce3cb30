/*
 * Drives a thrown bomb that waits half a second, arcs sideways while spinning, comes down to
 * height 0, blinks faster and faster, and explodes at five seconds. Motion is split between two
 * objects: the parent carries the horizontal position and this child carries the height from
 * airTweenProc, both written in FixedUpdate from cached vectors. Invoke timers chain the phases:
 * InvokeWaitFalse starts motion and blinking, MeshToggle reschedules itself, and InvokeDestroy
 * enables the hit cube and plays the explosion, whose completion destroys the parent.
 */
using UnityEngine;

public class BooBombController : MonoBehaviour
{

	private GameObject attackCubeObj;
    private float airtweenCurr = 0.0f;
    private const float airtweenMax = 2.0f;
    private const float airtweenIncValue = 1.0f;
    private float airtweenInc = airtweenMax;
    private int tweenStatus =0;
    private float nThrowSpeed;
    private GameObject mParentObj;
    private tk2dSprite mySprite;
    private tk2dSpriteAnimator myAni;

    private bool bWait = true;
    private bool bIsRight = true;
    private bool bMeshOn = true;

    /// <summary>
    /// Public and never assigned here, so the spin per physics tick comes from whatever sets it on
    /// the component; 0 means no spin.
    /// </summary>
    public float angle;
    private float nowAngle = 0.0f;

    private Vector3 vParentPos;
    private Vector3 vLocalPos;

    /// <summary>
    /// Counts MeshToggle calls: the first six reschedule at 0.25 s, later ones at 0.1 s.
    /// </summary>
    private int bombcnt;

    public Person mOwnPerson { get; set; }

    /// <summary>
    /// Per-tick height state machine: 0 rises by a shrinking step, 1 pauses for one tick, 2 falls
    /// by a growing step until clamped at 0, 3 resets sprite and rotation once, and 4 idles. From
    /// Start's height 70 and step 2 it rises to 72, then 73, and the zero step ends the rise; the
    /// fall subtracts 0, 1, 2 and so on, reaching 7 after 12 ticks and clamping to 0 on the 13th.
    /// </summary>
    private void airTweenProc()
    {
        switch (tweenStatus)
        {
            case 0:
                if(airtweenInc > 0.0f)
                {
                    airtweenCurr += airtweenInc;
                    airtweenInc -= 1.0f;
                    if (airtweenInc < 0.0f) airtweenInc = 0.0f;
                }
                else
                {
                    airtweenInc = 0.0f;
                    tweenStatus = 1;
                }
                break;

            case 1:
                tweenStatus = 2;

                break;

            case 2:
                if(airtweenCurr > 0.0f)
                {
                    airtweenCurr -= airtweenInc;
                    airtweenInc += 1.0f;
                    if (airtweenCurr < 0.0f) airtweenCurr = 0.0f;
                }
                else
                {
                    airtweenCurr = 0.0f;
                    airtweenInc = airtweenMax;
                    tweenStatus = 3;
                }
                break;
            case 3:
                // Reached only once the height is 0: swaps to the bomb_1 sprite and clears the
                // spin so the bomb lies unrotated.
                mySprite.SetSprite("bomb_1");
                transform.rotation = Quaternion.Euler(0.0f,0.0f,0.0f);
                tweenStatus = 4;
                break;
            case 4:
                break;

        }
    }

	void Start () 
    {
        mySprite = gameObject.GetComponent<tk2dSprite>();
        myAni = gameObject.GetComponent<tk2dSpriteAnimator>();
        // The delegate fires for every clip this animator finishes, including Explo7.
        myAni.AnimationCompleted = Animation_CompleteDelegate;

        attackCubeObj = transform.FindChild("BombAttackCube").gameObject;
        AttackCube attackCube = attackCubeObj.GetComponent<AttackCube>();
        // The owner is copied into the cube only here, so mOwnPerson must be assigned before Start
        // runs; the cube stays inactive until InvokeDestroy, so it cannot trigger earlier.
        attackCube.mOwnPerson = mOwnPerson;
        attackCubeObj.SetActive(false);

        mParentObj = transform.parent.gameObject;
        // An unflipped sprite means a throw to the right.
        bIsRight = !mySprite.FlipX;

        vParentPos = mParentObj.transform.position;
        vLocalPos = gameObject.transform.localPosition;

        mParentObj.transform.position = vParentPos;

        // Starts 70 units up with the rise state reset, showing the bomb_2 sprite while in flight.
        airtweenCurr = 70;
        airtweenInc = airtweenMax;
        tweenStatus = 0;
        vLocalPos.y = Mathf.RoundToInt(airtweenCurr);
        gameObject.transform.localPosition = vLocalPos;
        nThrowSpeed = 800.0f;
        mySprite = gameObject.GetComponent<tk2dSprite>();
        mySprite.SetSprite("bomb_2");

        // Timeline from spawn: motion at 0.5 s, blinking from 1.3 s, explosion at 5 s.
        Invoke("InvokeWaitFalse",0.5f);
        Invoke("InvokeDestroy", 5.0f);
    }

    void InvokeWaitFalse()
    {
        bWait = false;
        Invoke("MeshToggle", 0.8f);
    }

    void OnAttackSuccess()
    {
        
    }

    /// <summary>
    /// Each call flips the renderer and queues the next call, so blinking continues until
    /// InvokeDestroy cancels it.
    /// </summary>
    void MeshToggle()
    {
        ++bombcnt;
        if (bombcnt < 7)
        {
            Invoke("MeshToggle", 0.25f);
        }
        else Invoke("MeshToggle", 0.1f);
        bMeshOn = !bMeshOn;
        
        MeshRenderer mr = mySprite.gameObject.GetComponent<MeshRenderer>();
        mr.enabled = bMeshOn;
    }
    void InvokeDestroy()
    {
        // Cancelling the blink first and forcing the renderer on keeps a hidden-phase blink from
        // making the explosion invisible.
        CancelInvoke("MeshToggle");
        MeshRenderer mr = mySprite.gameObject.GetComponent<MeshRenderer>();
        mr.enabled = true;
        attackCubeObj.SetActive(true);


        myAni.Play("Explo7");
    }

    /// <summary>
    /// Any finished clip destroys the parent, which also destroys this bomb as its child.
    /// </summary>
    void Animation_CompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        Destroy(mParentObj);

        string temp = clip.name;
        string temp2 = temp.Substring(0,2);

        if(temp2 == "Nc")
        {
        }
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate is the fixed step, so the parent moves 800 units per
    /// second sideways.
    /// </summary>
    void FixedUpdate()
    {

        if (bWait == true) return;
        airTweenProc();

        // Past status 2 the bomb neither moves nor spins; the tick that clamped the height already
        // wrote y = 0.
        if (tweenStatus > 2) return;
        if (bIsRight)
            vParentPos.x += nThrowSpeed * Time.deltaTime;
        else
            vParentPos.x -= nThrowSpeed * Time.deltaTime;

        

        vLocalPos.y = Mathf.RoundToInt(airtweenCurr);

        mParentObj.transform.position = vParentPos;
        gameObject.transform.localPosition = vLocalPos;

        nowAngle += angle;
        transform.rotation = Quaternion.Euler(0.0f,0.0f, nowAngle);
        // Wrapping after applying keeps nowAngle within ±360 instead of growing without bound.
        nowAngle %= 360.0f;
    }
}
