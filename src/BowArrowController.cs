/*
 * Moves a fired arrow: Start shifts the parent 170 units in the facing direction, randomises the
 * speed and picks a spin direction, then FixedUpdate pushes the parent sideways while airTweenProc
 * raises and drops this child's height. A child BowAttackCube reports hits through
 * OnAttackSuccess, which disables the cube and destroys the parent 0.02 s later. The cube is also
 * switched off when the height reaches 0, and the parent is destroyed after one second regardless.
 */
using UnityEngine;

public class BowArrowController : MonoBehaviour {

	private GameObject attackCubeObj;

    private float airtweenCurr = 0.0f;
    private const float airtweenMax = 4.0f;
    private const float airtweenIncValue = 4.0f;
    private float airtweenInc = airtweenMax;
    private int tweenStatus = 0;
    private float nThrowSpeed = 4000.0f;
    private GameObject mParentObj;
    private tk2dSprite mySprite;

    private bool bIsRight = true;
    private bool bAttackSuccess = false;

    private float angle = 0.0f;
    private float nowAngle = 0.0f;

    private Vector3 vParentPos;
    private Vector3 vLocalPos;

    public Person mOwnPerson { get; set; }

    /// <summary>
    /// Same state machine as the bomb's, with steps of 4: from height 58 and step 4 it rises to 62,
    /// pauses, then falls by 0, 4, 8 and so on through 62, 58, 50, 38, 22 and 2 before clamping to
    /// 0, which also ends the hit window.
    /// </summary>
    private void airTweenProc()
    {
        switch (tweenStatus)
        {
            case 0:
                if (airtweenInc > 0.0f)
                {
                    airtweenCurr += airtweenInc;
                    airtweenInc -= 4.0f;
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
                if (airtweenCurr > 0.0f)
                {
                    airtweenCurr -= airtweenInc;
                    airtweenInc += 4.0f;
                    if (airtweenCurr < 0.0f) airtweenCurr = 0.0f;
                }
                else
                {
                    airtweenCurr = 0.0f;
                    airtweenInc = airtweenMax;
                    tweenStatus = 3;
                    attackCubeObj.SetActive(false);
                }
                break;
            case 3:
                // Writes the final positions once after landing, then idles in state 4.
                mParentObj.transform.position = vParentPos;
                gameObject.transform.localPosition = vLocalPos;
                tweenStatus = 4;
                break;
            case 4:
                break;

        }
    }
    
    /// <summary>
    /// Sent by the child AttackCube on trigger contact; disabling the cube stops further contacts
    /// from it before the parent is destroyed.
    /// </summary>
    void OnAttackSuccess()
    {
        Invoke("InvokeDestroy", 0.02f);
        attackCubeObj.SetActive(false);
    }

	void Start () 
    {
        mySprite = gameObject.GetComponent<tk2dSprite>();

        attackCubeObj = transform.FindChild("BowAttackCube").gameObject;
        AttackCube attackCube = attackCubeObj.GetComponent<AttackCube>();
        // The owner is copied only here, so mOwnPerson must be set on this component before Start.
        attackCube.mOwnPerson = mOwnPerson;

        mParentObj = transform.parent.gameObject;

        // An unflipped sprite means facing right, which picks the sign of the 170-unit offset and
        // a negative spin per tick.
        bIsRight = !mySprite.FlipX;

        vParentPos = mParentObj.transform.position;
        vLocalPos = gameObject.transform.localPosition;

        if (bIsRight)
        {
            vParentPos.x += 170.0f;
            angle = -4.0f;
        }
        else
        {
            vParentPos.x -= 170.0f;
            angle = 4.0f;
        }

        mParentObj.transform.position = vParentPos;

        // Integer Range excludes its upper bound, so the speed ends up between 3200 and 4799 units
        // per second.
        int range = UnityEngine.Random.Range(-800, 800);

        airtweenCurr = 58;
        airtweenInc = airtweenMax;
        tweenStatus = 0;
        nThrowSpeed += range;
        mySprite = gameObject.GetComponent<tk2dSprite>();
        

        vLocalPos.y = Mathf.RoundToInt(airtweenCurr);
        gameObject.transform.localPosition = vLocalPos;
        // This 10° tilt shows only until the first tick, which overwrites the rotation from
        // nowAngle starting at 0.
        transform.rotation = Quaternion.Euler(0.0f, 0.0f, 10.0f);

        Invoke("InvokeDestroy", 1.0f);
    }

    void InvokeDestroy()
    {

        Destroy(mParentObj);
    }

    void FixedUpdate()
    {
        if (bAttackSuccess == true) return;

        airTweenProc();

        if (tweenStatus > 2) return;

        vLocalPos.y = Mathf.RoundToInt(airtweenCurr);

        // Sideways travel stops on the tick where the height has been clamped to 0.
        if (vLocalPos.y > 0.0f)
        {
            if (bIsRight)
                vParentPos.x += nThrowSpeed * Time.deltaTime;
            else
                vParentPos.x -= nThrowSpeed * Time.deltaTime;
        }

        mParentObj.transform.position = vParentPos;
        gameObject.transform.localPosition = vLocalPos;

        nowAngle += angle;
        transform.rotation = Quaternion.Euler(0.0f, 0.0f, nowAngle);
        nowAngle %= 360.0f;
    }
}
