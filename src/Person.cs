/*
 * Drives one fighter with tk2d sprites: input, AI, combos, catching and throwing, horse riding,
 * damage, death and revival. Directions and buttons reach OnMove and OnButton, which AIProc also
 * calls; they feed a short command history for special moves and ask the SetPersonStatus table for
 * status changes. An attack switches a child hitbox on for a set time, and Invoke timers chain
 * each phase to the next. FixedUpdate moves the logical position vInitPos and Update writes it
 * rounded to the transform. A captive or ridden horse is hidden and dragged along until
 * OnSetCatched releases it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Person : MonoBehaviour
{
    /// <summary>
    /// Number of catch attacks a holder lands before OnEndCatchBlock ends the hold with a finishing
    /// blow. Only the kanu/zangbi/joun and catchman branch of OnButton_Attack counts hits against
    /// it, and Start raises it to 10 for the two catchman names.
    /// </summary>
    private int catchAttackMax = 3;

    /// <summary>
    /// Logs only for the object whose cleaned name is "person_kanu". Before Start sets mObjectName
    /// it is empty, so nothing is written.
    /// </summary>
    private void MyLog(string s)
    {
        if (mObjectName == "person_kanu")
            Debug.Log(s);
    }

    private AudioSource audioKnife;
    /// <summary>
    /// Set by OnTrig when "person_yupo" in ATTACK_AKUMA touches "person_kanu", "person_joun" or
    /// "person_zangbi". CatchEnemyProc consumes it: instead of scheduling the usual one-second
    /// OnEndCatch it clears the flag and runs SOS_PROC_1.
    /// </summary>
    private bool bIsSOS;
    /// <summary>
    /// True from the start of a Pum dash or SOS lunge until InvokeWarp runs. While it is set,
    /// OnMove ignores input and OnEndAttackBlock returns at once. CatchEnemyProc clears it when a
    /// catch lands mid-dash.
    /// </summary>
    [HideInInspector] public bool bNowWarping;
    /// <summary>
    /// Start overwrites these only when children named "SOS2" and "SOS3" exist; otherwise any value
    /// assigned in the inspector stays.
    /// </summary>
    public GameObject SOS_OBJ2;
    public GameObject SOS_OBJ3;


    /// <summary>
    /// Statuses the state machine can hold. SetPersonStatus decides which changes are legal, and
    /// most timers and handlers in this class check the current value before they act.
    /// </summary>
    public enum PERSON_STATUS
    {
        PERSON_STATUS_STAND,
        PERSON_STATUS_WALK,
        PERSON_STATUS_JUMP,
        PERSON_STATUS_JUMP_ATTACK,
        PERSON_STATUS_ATTACK1,
        PERSON_STATUS_ATTACK2,
        PERSON_STATUS_ATTACK3,
        PERSON_STATUS_ATTACK_WAIT1,
        PERSON_STATUS_ATTACK_WAIT2,
        PERSON_STATUS_ATTACK_LOW,
        PERSON_STATUS_ATTACK_LOWHIGH,
        PERSON_STATUS_ATTACK_ESCAPE,
        PERSON_STATUS_ATTACK_PUM,
        PERSON_STATUS_THROW,
        PERSON_STATUS_DIE1,
        PERSON_STATUS_DIE2,
        PERSON_STATUS_DEATH,
        PERSON_STATUS_CATCH,
        PERSON_STATUS_CATCH_WALK,
        PERSON_STATUS_CATCH_ATTACK,
        PERSON_STATUS_CATCHED,
        PERSON_STATUS_ATTACKED,
        PERSON_STATUS_ATTACK_AKUMA,
        PERSON_STATUS_ATTACK_DASH,
        PERSON_STATUS_NC,
        PERSON_STATUS_NCLAST,
        PERSON_STATUS_VICTORY,

        /* 말 상태 추가 */
        PERSON_STATUS_HORSE_STAND,
        PERSON_STATUS_HORSE_WALK,
        PERSON_STATUS_HORSE_ATTACK,
        PERSON_STATUS_HORSE_RUN,
        PERSON_STATUS_HORSE_RUN_ATTACK,
        PERSON_STATUS_HORSE_RUN_SWING,
        PERSON_STATUS_HORSE_ESCAPE,
    }

    //상태 종료
    [HideInInspector] public bool mIsBoss;
    /// <summary>
    /// Set on this Person when a friend activates; FixedUpdate then activates it even while it is
    /// outside the camera span.
    /// </summary>
    [HideInInspector] public bool AI_ALARM;
    /// <summary>
    /// Persons alerted, through their AI_ALARM, when this one first becomes active; may be null.
    /// </summary>
    [HideInInspector] public List<Person> mListFriend;

    /// <summary>
    /// Multiplies all four move updates, so it scales depth movement as well as horizontal speed.
    /// </summary>
    public float mWalkSpeedX = 1;
    /// <summary>
    /// Turns true the first time vInitPos.x lies inside the camera span, and nothing in this class
    /// sets it back. It enables the camera and level clamps in FixedUpdate.
    /// </summary>
    private bool IsCameraIn;
    public int mAILEVEL;
    private AudioSource audioDk1, audioDk2, audioDk3;
    private AudioSource audioPUM1,audioPUM2,audioPUM3;
    private AudioSource audioHIT1, audioHIT2, audioHIT3;
    public GameObject ItemObject;
    /// <summary>
    /// Extra sprite height added in Update during hacks. GoHack sets -5 for "person_hahudon", and
    /// the release and throw paths reset it to 0.
    /// </summary>
    private int HackHeight;

    /// <summary>
    /// Horizontal scale. Start sets the walk speed to 140 * 3 = 420 units per second, force slides
    /// move LRForceMax * 3 per step, and the death branch keeps x at least 50 * 3 = 150.
    /// </summary>
    private float xMulti = 3.0f;
    /// <summary>
    /// Maps depth to screen height as y = z / 2 * 3, so the depth limits 50 and 340 give y values
    /// of 75 and 510.
    /// </summary>
    private float yMulti = 3.0f;

    /// <summary>
    /// Name of the handler that last set it, printed by SetPersonStatus when bIsDebug is on and by
    /// a few Debug.Log calls.
    /// </summary>
    private string sDebugFunc = string.Empty;

    private bool bIsDebug;

    public int GenNumber = 0;

    /// <summary>
    /// Bobbing offset used only by "person_hahudon". airTweenProc advances it once per FixedUpdate,
    /// and Update adds it to the sprite height.
    /// </summary>
    private float airtweenCurr = 0;
    private const float airtweenMax = 0.3f;
    private const float airtweenIncValue = 0.02f;
    /// <summary>
    /// Current step size of the bob. It shrinks or grows by airtweenIncValue between 0 and
    /// airtweenMax.
    /// </summary>
    private float airtweenInc = 0.3f;
    /// <summary>
    /// Phase of the bob, 0 to 3, cycling through up, down, further down and back up.
    /// </summary>
    private int tweenStatus = 0;
    /// <summary>
    /// Death stage: 0 alive, 1 in the death arc after SetDeath, 2 landed and faded. Revive resets
    /// it to 0, and several handlers refuse to act while it is above 0.
    /// </summary>
    public int nDeath = 0;
    /// <summary>
    /// Remaining revives. Revive spends one for a main player and shows the continue text when none
    /// are left.
    /// </summary>
    [HideInInspector] public int mLife = 0;
    [HideInInspector] public int mMaxHP = 0;
    [HideInInspector] public int mNowHP = 0;
    [HideInInspector] public int mMaxMP = 0;
    [HideInInspector] public int mNowMP = 0;
    private tk2dSprite mPersonSprite;
    /// <summary>
    /// Seconds since spawn, accumulated in Update. AIProc only reschedules itself, without acting,
    /// while this is exactly 0.
    /// </summary>
    [HideInInspector] public float lifeTime;
    /// <summary>
    /// Current status. Most changes go through SetPersonStatus, but SetVictory(false), SOS_PROC_6
    /// and the MP rollback in OnButton_Pum assign it directly, which skips the table and leaves
    /// mOldPersonStatus unchanged.
    /// </summary>
    public PERSON_STATUS mPersonStatus;
    /// <summary>
    /// Set by OnAttackTrig when one of this Person's hitboxes touches someone. OnButton_Attack
    /// needs it for Attack2 and Attack3, and OnEndAttackBlock uses it to choose the combo wait
    /// statuses.
    /// </summary>
    private bool mbAttackSuccess;
    /// <summary>
    /// True while an attack, throw or warp is in progress. OnMove will not turn the sprite while it
    /// is set.
    /// </summary>
    private bool mAttackState;
    /// <summary>
    /// True during hit stun. FixedUpdate skips walk input until OnDamageEnd clears it.
    /// </summary>
    private bool mAttackedState;
    /// <summary>
    /// Caught Person's name after the seven-character "person_" prefix. It builds clip names such
    /// as "Catch_" + sCatchName and "Nc_" + sCatchName + variant.
    /// </summary>
    private string sCatchName = string.Empty;
    private bool mIsRideHorse;
    private bool mIsHorseRun;
    /// <summary>
    /// Seconds before this Person may mount again after dismounting. OnTrig mounts only when it is
    /// exactly 0, and FixedUpdate counts it down and snaps it to 0.
    /// </summary>
    private float mHorseWait;
    /// <summary>
    /// Horse being ridden. It stays hidden and is dragged to the rider's position while
    /// mIsRideHorse is true.
    /// </summary>
    private Person mHorseObject;
    /// <summary>
    /// Person currently held. Its renderers are hidden, and FixedUpdate moves its vInitPos onto
    /// this one's during the hold statuses.
    /// </summary>
    private Person mEnemyObject;
    private bool mIsCatchEnemy;
    [HideInInspector] public string mObjectName = string.Empty;
    /// <summary>
    /// Cooldown after a hold ends, 0.1 s on most releases and 1 s after SOS. OnTrig starts a new
    /// catch only when it is 0.
    /// </summary>
    private float mCatchWait;
    private int mCatchAttackCnt = 0;
    /// <summary>
    /// Holder that last changed this Person's status through OnSetCatched. CatchThrowDie1 points it
    /// at this Person itself.
    /// </summary>
    private Person mOwnCatchObject;
    /// <summary>
    /// Thrown-state marker. It is 1 while flying after CatchThrowDie1 and 2 after landing in
    /// Death2. Standing up or jumping sets it back to 0. OnAttackedTrig ignores hits while it is
    /// above 0.
    /// </summary>
    private int mIsDie1 = 0;
    /// <summary>
    /// Seconds left lying in Death2. When the countdown in FixedUpdate passes zero it tries STAND,
    /// and SetFlipRight refuses to turn while it is above 0.
    /// </summary>
    private float mDieWait;

    private tk2dSpriteAnimator mPersonAni;
    /// <summary>
    /// Horizontal walk speed in units per second; Start replaces this value with 140 * xMulti.
    /// </summary>
    private float moveValLR = 140f;
    /// <summary>
    /// Depth walk speed along z in units per second.
    /// </summary>
    private float moveValHL = 140f;
    /// <summary>
    /// Base sprite height added in Update. AniHeightProc changes it for two names while Death2
    /// plays.
    /// </summary>
    public int mBaseYPos = 0;
    private GameObject personObject;
    private GameObject shadowObject;
    private GameObject swordObject;
    /// <summary>
    /// Shadow's local x as placed in the prefab. SetFlipRight mirrors its sign when the Person
    /// faces left.
    /// </summary>
    private float ShadowXPos;
    /// <summary>
    /// Child shown instead of the shadow in stage 4, toggled by CheckChangedStage.
    /// </summary>
    private GameObject cloneObject;
    /// <summary>
    /// Optional effect layers. GoHack plays them alongside the hack clip, and the release and throw
    /// paths hide them; each is null when its child is absent.
    /// </summary>
    private GameObject nxb;
    private GameObject nxf;
    private GameObject nmb;
    private GameObject nmf;
    private GameObject Fly1;
    private GameObject Fly2;
    private GameController mGameController;
    /// <summary>
    /// Logical position that every movement path changes. Update rounds it into
    /// transform.localPosition. FixedUpdate recomputes y from z, so any y written elsewhere lasts
    /// only until the next step.
    /// </summary>
    private Vector3 vInitPos;
    /// <summary>
    /// Facing. SetFlipRight is the only writer, and hitbox placement, pushes and thrown items read
    /// it.
    /// </summary>
    private bool mIsRight;
    /// <summary>
    /// Last direction from OnMove, -1, 0 or 1. Because these are ints, a test such as moveVert &lt;
    /// -0.8f is true only for -1.
    /// </summary>
    private int moveHori;
    private int moveVert;
    /// <summary>
    /// Last button and its time. OnButton uses them to spot Z and X pressed within 0.05 s of each
    /// other.
    /// </summary>
    private string lastButtonName = string.Empty;
    private float LastKeyTime;
    public bool IsMainPlayer;
    public bool Is1P = true;
    public bool IsEnablePlayer;
    public bool IsActivePlayer;
    public bool IsAI;
    /// <summary>
    /// Hitbox children of "person". SetAttackBlock keeps at most one of them tracked in mLastBlock
    /// and schedules OnEndAttackBlock to switch it off. SetAttackBlockDummy switches one on without
    /// a timer.
    /// </summary>
    private GameObject BLOCK_Attack1;
    private GameObject BLOCK_Attack2;
    private GameObject BLOCK_Attack3;
    private GameObject BLOCK_CmdLow;
    private GameObject BLOCK_CmdLow2;
    private GameObject BLOCK_CmdLowHigh;
    private GameObject BLOCK_CmdLowHigh2;
    private GameObject BLOCK_JumpAttack;
    private GameObject BLOCK_Pum;
    private GameObject BLOCK_Escape;
    private GameObject BLOCK_HorseAttack;
    private GameObject BLOCK_HorseRunAttack;
    private GameObject BLOCK_HorseEscape;
    private GameObject BLOCK_Milk;
    private GameObject BLOCK_HorseRunSwing;
    private GameObject BLOCK_Throw;
    /// <summary>
    /// Stage last applied by CheckChangedStage; -1 makes the first check apply the current stage.
    /// </summary>
    private int mOldStage = -1;
    private PERSON_STATUS mOldPersonStatus;
    private bool enableCmdLowAttack = true;
    private int mLRClickCount = 0;

    /// <summary>
    /// Recent inputs as object[] { key string, Time.time }, newest last. insertJoyCmd fills and
    /// trims it. InvokeButton_Attack and OnButton_Pum read the newest entries for command patterns
    /// and clear it when one matches.
    /// </summary>
    private System.Collections.ArrayList mArrCommand = new System.Collections.ArrayList();
    /// <summary>
    /// Last key recorded, so a held direction adds one entry instead of one per call. OnButton
    /// clears it after Z so that repeated Z presses are each recorded.
    /// </summary>
    private string lastJoyCmd = string.Empty;

    /// <summary>
    /// Person most recently touched by one of this Person's hitboxes, cleared when that same Person
    /// leaves. Attack3 damages it and may grab and throw it.
    /// </summary>
    private Person attackedObj;

    //사망 처리
    private int mDeathState = 0;

    /// <summary>
    /// Death arc values. FixedUpdate divides both force and gravity by 1.2, so for DeathJump(500)
    /// the force drops about 1333 per second. The rise lasts about 0.375 s, and height grows by
    /// about (500 * 0.375 - 1333 * 0.375 * 0.375 / 2) / 1.2, roughly 78, before a matching fall.
    /// </summary>
    private float DeathHeightForce = 0f;
    private float DeathHeightGravity = 1600f;
    private float DeathHeightNow = 0f;
    private int DeathLR;
    /// <summary>
    /// Hitbox most recently started by SetAttackBlock. Victims read AttackDamage.Damage from it, so
    /// it stays set after the block switches off, until another block replaces it or a catch or
    /// warp clears it.
    /// </summary>
    private GameObject mLastBlock = null;

    /// <summary>
    /// Time of the last attack press that passed the throttle in OnButton_Attack.
    /// </summary>
    private float oldAttackTime = 0f;
    /// <summary>
    /// Open for 0.2 s after a horse run starts. A second jump press inside this window turns the
    /// run into a swing.
    /// </summary>
    private bool HorseDbClickAvailable;

    /// <summary>
    /// HackComplete is false while a hack clip plays. IsHackContinue queues one more hack pressed
    /// during the clip. HackNum, 1 or 2, picks the clip variant.
    /// </summary>
    private bool HackComplete = true;
    private bool IsHackContinue;
    private int HackNum = 1;
    /// <summary>
    /// Sword throw variant passed to HahuThrowSword: 1 from the low-high attack, 2 from Attack1. It
    /// also sets how soon the held sword reappears.
    /// </summary>
    private int HahuSwordType = 1;

    //점프 처리
    [HideInInspector] public int mJumpState = 0;

    /// <summary>
    /// Jump values, integrated like the death arc. Jump(400) rises for about 400 / 1333 = 0.3 s to
    /// a height of about (400 * 0.3 - 1333 * 0.09 / 2) / 1.2, roughly 50, then falls the same way.
    /// </summary>
    private float jumpHeightForce = 0f;
    private float jumpHeightGravity = 1600f;
    private float jumpHeightNow = 0f;
    private int jumpLR;
    /// <summary>
    /// Rounded copies of the jump, bob and hack heights, refreshed every Update.
    /// </summary>
    [HideInInspector] public float mNowJumpPos;
    [HideInInspector] public float mNowAirtweenPos;
    [HideInInspector] public float mNowHackHeight;

    //힘 처리 변수
    private bool bNowForce = false;

    /// <summary>
    /// Slide state from AddForce. LRForceMax is the displacement per step before the xMulti scale,
    /// LRForceDec its decay per second, and forceLR the direction. With a 0.02 s fixed step, {1,
    /// 16, 16} loses 16 * 0.02 * 1.4 = 0.448 per step and lasts about 36 steps, about 0.7 s.
    /// </summary>
    private float LRForceMax = 0f;
    private float LRForceDec = 0f;
    private int forceLR = 0;
    /// <summary>
    /// Watchdog state. If neither the sprite frame nor the sprite collection changes for over 3 s
    /// during a jump, walk, jump attack or escape status, FixedUpdate forces STAND and clears the
    /// riding, catching and attack flags.
    /// </summary>
    private int oldSpriteId;
    private float watchdogTimer;
    private string oldCollection = string.Empty;
    /// <summary>
    /// True while "person_hahudon" plays Death2; Update then leaves the bob out of the sprite
    /// height.
    /// </summary>
    private bool nowAniDeath2;

    //AI 처리
    private int AI_STEP;

    /// <summary>
    /// Hacks AIProc has issued during the current hold, capped at 10 and reset when it throws.
    /// </summary>
    private int ncCount;
    /// <summary>
    /// HP values from the previous FixedUpdate, so the boss bar is updated only when they change.
    /// </summary>
    private int oldmMaxHP;
    private int oldmNowHP;

    /// <summary>
    /// Resolves children and scene objects once. The children "person", "shadow", "clone", the
    /// hitbox children up to "13_HorseRunSwing" and the sound objects are dereferenced without a
    /// check, so each must exist; the other children are optional. The hitboxes are then hidden and
    /// widened, and the facing is set from the game mode.
    /// </summary>
    void Start()
    {
        bNowWarping = false;
        // Instances are named with a "(Clone)" suffix. Stripping it lets them match the literal
        // names compared throughout this class.
        mObjectName = gameObject.name;
        // Horizontal speed becomes 140 * 3 = 420 units per second.
        moveValLR = 140f * xMulti;
        moveValHL = 140f;
        mObjectName = mObjectName.Replace("(Clone)", string.Empty);
        personObject = transform.FindChild("person").gameObject;
        shadowObject = transform.FindChild("shadow").gameObject;
        if (shadowObject != null)
        {
            ShadowXPos = shadowObject.transform.localPosition.x;
        }

        cloneObject = transform.FindChild("clone").gameObject;

        var t1 = transform.FindChild("SOS2");
        var t2 = transform.FindChild("SOS3");

        if (t1 != null)
            SOS_OBJ2 = t1.gameObject;
        if (t2 != null)
            SOS_OBJ3 = t2.gameObject;

        if (t1 != null)
            Debug.Log(SOS_OBJ2);
        if (t2 != null)
            Debug.Log(SOS_OBJ3);


        var sword = transform.FindChild("Sword");
        if (sword != null)
        {
            swordObject = sword.gameObject;
        }

        var nxb1 = transform.FindChild("nxb");
        var nxf1 = transform.FindChild("nxf");
        var nmb1 = transform.FindChild("nmb");
        var nmf1 = transform.FindChild("nmf");
        var fly1 = transform.FindChild("Fly1");
        var fly2 = transform.FindChild("Fly2");

        if (nxb1 != null)
        {
            nxb = nxb1.gameObject;
        }

        if (nxf1 != null)
        {
            nxf = nxf1.gameObject;
        }

        if (nmb1 != null)
        {
            nmb = nmb1.gameObject;
        }

        if (nmf1 != null)
        {
            nmf = nmf1.gameObject;
        }

        if (fly1 != null)
        {
            Fly1 = fly1.gameObject;
        }

        if (fly2 != null)
        {
            Fly2 = fly2.gameObject;
        }

        // The controller is looked up by name and may stay null. Many callers test it, but the SOS
        // steps, SetInitPos and the camera checks in FixedUpdate need it to be present.
        GameObject gc = GameObject.Find("GameController");
        if (gc != null)
        {
            mGameController = gc.GetComponent<GameController>();
        }

        // The sprite and its animator sit on the "person" child. Body clips play through
        // mPersonAni, while the effect layers have their own animators.
        mPersonSprite = personObject.GetComponent<tk2dSprite>();
        mPersonAni = personObject.GetComponent<tk2dSpriteAnimator>();
        BLOCK_Attack1 = personObject.transform.FindChild("01_Attack1").gameObject;
        BLOCK_Attack2 = personObject.transform.FindChild("02_Attack2").gameObject;
        BLOCK_Attack3 = personObject.transform.FindChild("03_Attack3").gameObject;
        BLOCK_JumpAttack = personObject.transform.FindChild("04_JumpAttack").gameObject;
        BLOCK_CmdLow = personObject.transform.FindChild("05_CmdLow").gameObject;
        BLOCK_CmdLow2 = personObject.transform.FindChild("05_CmdLow2").gameObject;
        BLOCK_CmdLowHigh = personObject.transform.FindChild("06_CmdLowHigh").gameObject;
        BLOCK_CmdLowHigh2 = personObject.transform.FindChild("06_CmdLowHigh2").gameObject;
        BLOCK_Pum = personObject.transform.FindChild("07_Pum").gameObject;
        BLOCK_Escape = personObject.transform.FindChild("08_Escape").gameObject;
        BLOCK_HorseAttack = personObject.transform.FindChild("09_HorseAttack").gameObject;
        BLOCK_HorseRunAttack = personObject.transform.FindChild("10_HorseRunAttack").gameObject;
        BLOCK_HorseEscape = personObject.transform.FindChild("11_HorseEscape").gameObject;

        BLOCK_HorseRunSwing = personObject.transform.FindChild("13_HorseRunSwing").gameObject;

        // The Milk and Throw blocks are optional. When absent they stay null, and every later use
        // in this class tests for null.
        try
        {
            //12_Milk
            if (personObject.transform.FindChild("12_Milk") != null)
            {
                BLOCK_Milk = personObject.transform.FindChild("12_Milk").gameObject;
            }
        }
        catch (Exception)
        {
            throw;
        }
        try
        {
            //14_Throw
            if (personObject.transform.FindChild("14_Throw") != null)
            {
                BLOCK_Throw = personObject.transform.FindChild("14_Throw").gameObject;
            }
        }
        catch (Exception)
        {
            throw;
        }

        // Every hitbox starts switched off; SetAttackBlock and SetAttackBlockDummy turn them on
        // one at a time.
        BLOCK_Attack1.SetActive(false);
        BLOCK_Attack2.SetActive(false);
        BLOCK_Attack3.SetActive(false);
        BLOCK_CmdLow.SetActive(false);
        BLOCK_CmdLow2.SetActive(false);
        BLOCK_CmdLowHigh.SetActive(false);
        BLOCK_CmdLowHigh2.SetActive(false);
        BLOCK_JumpAttack.SetActive(false);
        BLOCK_Pum.SetActive(false);
        BLOCK_Escape.SetActive(false);
        BLOCK_HorseAttack.SetActive(false);
        BLOCK_HorseRunAttack.SetActive(false);
        BLOCK_HorseEscape.SetActive(false);
        BLOCK_HorseRunSwing.SetActive(false);
        if (BLOCK_Milk != null)
        {
            BLOCK_Milk.SetActive(false);
        }
        if (BLOCK_Throw != null)
        {
            BLOCK_Throw.SetActive(false);
        }

        // Hitbox meshes are hidden and their depth is scaled by 3, so hits register across a wider
        // z band. The escape block is also doubled in x and scaled by 30 in z. The milk effect
        // keeps its renderer visible.
        SetAttackBlockWide(BLOCK_Attack1, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_Attack2, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_Attack3, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_CmdLow, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_CmdLow2, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_CmdLowHigh, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_CmdLowHigh2, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_JumpAttack, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_Pum, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_Escape, 2f, 30f);
        SetAttackBlockWide(BLOCK_HorseAttack, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_HorseRunAttack, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_HorseEscape, 1f, 3.0f);
        SetAttackBlockWide(BLOCK_HorseRunSwing, 1f, 3.0f);
        if (BLOCK_Milk != null)
        {
            SetAttackBlockWide(BLOCK_Milk, 1f, 3.0f, false);
        }
        if (BLOCK_Throw != null)
        {
            SetAttackBlockWide(BLOCK_Throw, 1f, 3.0f);
        }
        // The logical position starts at the placed position.
        vInitPos = transform.localPosition;
        // mIsRight starts false, so this call flips the sprite. It takes effect only if mNowHP was
        // set above 0 before Start, because SetFlipRight does nothing while HP is 0.
        SetFlipRight(true);
        // Frame events drive the hit and Pum sounds, and clip completion drives the hack cycle.
        // The completion handler is assigned, which replaces any earlier one.
        mPersonAni.AnimationEventTriggered += AnimationEventHandler;

        mPersonAni.AnimationCompleted = Animation_CompleteDelegate;
        if (mObjectName == "person_catchman" || mObjectName == "person_s1catchman")
        {
            catchAttackMax = 10;
        }

        // Sound sources are looked up once by scene object name, and each must exist.
        audioDk1 = GameObject.Find("SoundDk1").GetComponent<AudioSource>();
        audioDk2 = GameObject.Find("SoundDk2").GetComponent<AudioSource>();
        audioDk3 = GameObject.Find("SoundDk3").GetComponent<AudioSource>();
        audioPUM1 = GameObject.Find("SoundPUM1").GetComponent<AudioSource>();
        audioPUM2 = GameObject.Find("SoundPUM2").GetComponent<AudioSource>();
        audioPUM3 = GameObject.Find("SoundPUM3").GetComponent<AudioSource>();
        audioHIT1 = GameObject.Find("SoundHIT1").GetComponent<AudioSource>();
        audioHIT2 = GameObject.Find("SoundHIT2").GetComponent<AudioSource>();
        audioHIT3 = GameObject.Find("SoundHIT3").GetComponent<AudioSource>();
        audioKnife = GameObject.Find("SndKnife").GetComponent<AudioSource>();
        // Applies the current stage's shadow or clone at once; Update repeats the check every
        // frame.
        CheckChangedStage();

        
        // Starts the AI loop after 1 s. AIProc keeps rescheduling itself while IsAI stays true.
        Invoke("AIProc", 1f);

        // In the heroine mode the first player faces right, and the second player and everyone
        // else face left. In other modes only main players face right. Both are subject to the HP
        // check in SetFlipRight.
        if (SaveLoad.game.GameMode == GAMEMODE.GM_HEROINE)
        {
            if (IsMainPlayer)
            {
                if (Is1P)
                {
                    SetFlipRight(true);
                }
                else
                {
                    SetFlipRight(false);
                }
            }
            else
            {
                SetFlipRight(false);
            }
        }
        else
        {
            SetFlipRight(IsMainPlayer);
        }
    }

    /// <summary>
    /// Widens a hitbox. It multiplies the local x and z scale by the given factors and hides the
    /// mesh unless bBlockHide is false. Scaling compounds, so each block is widened once; a null
    /// block is ignored.
    /// </summary>
    private void SetAttackBlockWide(GameObject objBlock, float x = 1f, float z = 3f, bool bBlockHide = true)
    {
        if (objBlock == null)
            return;


        if (bBlockHide)
        {
            MeshRenderer mesh = objBlock.GetComponent<MeshRenderer>();
            mesh.enabled = false;
        }

        var scale = objBlock.transform.localScale;
        scale.x *= x;
        scale.z *= z;
        objBlock.transform.localScale = scale;
    }

    public GameController getGameController()
    {
        return mGameController;
    }

    /// <summary>
    /// Applies stage visuals when the controller's stage number changes. Stages 1 to 3 show the
    /// shadow and hide the clone, and stage 4 does the reverse. Without a controller the stage is
    /// -1 and nothing is toggled; other numbers are remembered without changes.
    /// </summary>
    void CheckChangedStage()
    {
        int currStage = -1;
        if (mGameController != null)
        {
            currStage = mGameController.mStageNum;
        }
        if (mOldStage != currStage)
        {
            mOldStage = currStage;
            if (mOldStage == 1)
            {
                shadowObject.SetActive(true);
                cloneObject.SetActive(false);
            }
            else if (mOldStage == 2)
            {
                shadowObject.SetActive(true);
                cloneObject.SetActive(false);
            }
            else if (mOldStage == 3)
            {
                shadowObject.SetActive(true);
                cloneObject.SetActive(false);
            }
            else if (mOldStage == 4)
            {
                shadowObject.SetActive(false);
                cloneObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Turns the body and mirrors the shadow. It is refused while lying in Death2, dead or at 0 HP,
    /// so dead sprites keep their facing. The sprite and shadow change only on a real turn: with a
    /// shadow placed at x 12, facing left moves it to -12.
    /// </summary>
    private void SetFlipRight(bool bRight)
    {
        if (mDieWait > 0f || nDeath > 0 || mNowHP == 0)
            return;

        if (bRight != mIsRight)
        {
            mPersonAni.Sprite.FlipX = !bRight;
            Vector3 uv = shadowObject.transform.localPosition;
            uv.x = ShadowXPos*(bRight ? 1 : -1);
            shadowObject.transform.localPosition = uv;
        }
        mIsRight = bRight;
    }

    public bool IsRideHorse()
    {
        return mIsRideHorse;
    }

    public bool IsCatchEnemy()
    {
        return mIsCatchEnemy;
    }

    public PERSON_STATUS getPersonStatus()
    {
        return mPersonStatus;
    }

    /// <summary>
    /// Central transition table. A change applies only when the current status lists the requested
    /// one. bIsForce skips the table, and is the only way out of CATCHED and VICTORY, whose cases
    /// accept nothing. On success the previous status goes into mOldPersonStatus, which OnButton_Pum
    /// uses to roll back.
    /// </summary>
    private bool SetPersonStatus(PERSON_STATUS personStatus, bool bIsForce = false)
    {
        bool bFlag = false;
        if (bIsForce)
        {
            bFlag = true;
        }

        if (bIsDebug)
            Debug.Log("DEBUG (" + mObjectName + ")=>" + sDebugFunc + " " + mPersonStatus + "-> " + personStatus + "(" +
                      bIsForce + ")");

        // Requesting the current status fails for every status except NC, whose list contains
        // itself. FixedUpdate relies on this: its per-step STAND and WALK requests succeed, and
        // replay the clip, only on an actual change. DEATH and NCLAST have no case, so like
        // CATCHED and VICTORY they can be left only by force.
        switch (mPersonStatus)
        {
            case PERSON_STATUS.PERSON_STATUS_STAND:
                //stand->walk==ok
                //stand->jump==ok
                //stand->attack1==ok
                //stand->attacklow==ok
                //stand->dash+==ok
                //stand->herostand==ok
                //stand->attacked
                //stand->death1==ok
                //stand->catch
                if (personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_JUMP ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK1 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_LOW ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_PUM ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_LOWHIGH ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_ESCAPE ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_DASH ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACKED ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_DIE1 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_VICTORY)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_WALK:
                //walk->stand ==ok
                //walk->jump ==ok
                //walk->attack1 ==ok
                //walk->attacklow ==ok
                //walk->dash+ ==ok
                //walk->herostand==ok
                //walk->attacked
                //walk->die1==ok
                //walk->catch
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_JUMP ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK1 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_LOW ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_PUM ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_LOWHIGH ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_ESCAPE ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_DASH ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACKED ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_DIE1 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_VICTORY)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_VICTORY:
                break;
            case PERSON_STATUS.PERSON_STATUS_JUMP:
                //jump->stand?==ok
                //jump->walk==ok
                //jump->jumpattack==ok
                if (personStatus == PERSON_STATUS.PERSON_STATUS_JUMP_ATTACK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_JUMP_ATTACK:
                //jumpattack->stand==ok
                //jumpattack->walk==ok
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK)
                {
                    bFlag = true;
                }

                break;
            // Combo path. ATTACK1 leads to ATTACK2 or to the wait ATTACK_WAIT1, which itself
            // allows ATTACK2. ATTACK2 then leads to ATTACK3 or to ATTACK_WAIT2, which allows
            // ATTACK3. OnButton_Attack requests them in that order.
            case PERSON_STATUS.PERSON_STATUS_ATTACK1:
                //attack1->attack_wait1 ok
                //attack1->attack1->attack2 ok
                //attack1->stand ok
                //attack1->dash+ ok
                if (personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_WAIT1 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK2 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA)
                {
                    bFlag = true;
                }
                break;
            case PERSON_STATUS.PERSON_STATUS_ATTACK2:
                //attack2->attack_wait2 ok
                //attack2->attack3 ok
                //attack2->stand ok
                //attack2->dash+ ok
                if (personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_WAIT2 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK3 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH)
                {
                    bFlag = true;
                }
                break;
            case PERSON_STATUS.PERSON_STATUS_ATTACK3:
                //attack3->stand ok
                //attack3->walk ok
                //attack3->thorw ok
                //attack3->dash+ok
                //catch
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_THROW ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA)
                {
                    bFlag = true;
                }
                break;


            // Hit stun only leads to STAND, WALK or DIE1 here, so OnDamageEnd forces its way back
            // instead.
            case PERSON_STATUS.PERSON_STATUS_ATTACKED:
                //attacked->stand ok
                //attacked->walk ok
                //attacked->die1
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_DIE1)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_ATTACK_WAIT1:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK2 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACKED)
                {
                    bFlag = true;
                }
                break;
            case PERSON_STATUS.PERSON_STATUS_ATTACK_WAIT2:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK3 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_ATTACKED)
                {
                    bFlag = true;
                }
                break;
            // While holding, the holder may walk, strike, hack (NC), throw or let go.
            case PERSON_STATUS.PERSON_STATUS_CATCH:
                //catch->stand ok
                //catch->walk
                //catch->attack
                //catch->thorw
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH_ATTACK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_THROW || //waiting
                    personStatus == PERSON_STATUS.PERSON_STATUS_NC ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH_WALK)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_CATCH_WALK:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH_ATTACK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_THROW || //waiting
                    personStatus == PERSON_STATUS.PERSON_STATUS_NC)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_NC:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_DIE1 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_NC ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_THROW ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_CATCHED:
                break;
            case PERSON_STATUS.PERSON_STATUS_CATCH_ATTACK:
                //catchattack->catch
                if (
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_THROW:
                //throw->stand ok
                //throw->walk
                if (
                    personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK)
                {
                    bFlag = true;
                }

                break;
            // DIE1 moves to DIE2 on landing, and DIE2 moves to STAND when mDieWait runs out.
            case PERSON_STATUS.PERSON_STATUS_DIE1:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_DIE2 ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_DIE2:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_ATTACK_LOW:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_ATTACK_LOWHIGH:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_ATTACK_PUM:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_ATTACK_ESCAPE:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK)
                {
                    bFlag = true;
                }

                break;
            case PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH)
                {
                    bFlag = true;
                }
                break;
            case PERSON_STATUS.PERSON_STATUS_ATTACK_DASH:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_CATCH)
                {
                    bFlag = true;
                }
                break;

            // Mounted statuses lead back to STAND or WALK only from the horse stand and walk.
            // Horse attacks, runs and escapes return to those two first.
            case PERSON_STATUS.PERSON_STATUS_HORSE_STAND:
                //herostand->stand ok
                //herostand->walk ok
                //herostand->herowalk ok
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_ESCAPE ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_ATTACK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_RUN)
                {
                    bFlag = true;
                }
                break;
            case PERSON_STATUS.PERSON_STATUS_HORSE_WALK:
                //herowalk->stand ok
                //herowalk->herostand ok
                if (personStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_ESCAPE ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_ATTACK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_RUN)
                {
                    bFlag = true;
                }
                break;
            case PERSON_STATUS.PERSON_STATUS_HORSE_ATTACK:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_WALK)
                {
                    bFlag = true;
                }
                break;
            case PERSON_STATUS.PERSON_STATUS_HORSE_RUN:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_RUN_ATTACK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_RUN_SWING)
                {
                    bFlag = true;
                }
                break;
            case PERSON_STATUS.PERSON_STATUS_HORSE_RUN_ATTACK:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_RUN)
                {
                    bFlag = true;
                }
                break;
            case PERSON_STATUS.PERSON_STATUS_HORSE_RUN_SWING:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_WALK ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_RUN)
                {
                    bFlag = true;
                }
                break;
            case PERSON_STATUS.PERSON_STATUS_HORSE_ESCAPE:
                if (personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND ||
                    personStatus == PERSON_STATUS.PERSON_STATUS_HORSE_WALK)
                {
                    bFlag = true;
                }
                break;
            default:
                break;
        }


        // A rejected request changes nothing, so callers check the returned flag before they play
        // clips or start timers.
        if (bFlag)
        {
            // mOldPersonStatus is written only on an accepted change, so a rejected request leaves
            // the last real predecessor in place.
            mOldPersonStatus = mPersonStatus;
            mPersonStatus = personStatus;
        }

        return bFlag;
    }

    /// <summary>
    /// Only "person_kanu", "person_joun" and "person_zangbi" enter the VICTORY status, which the
    /// table then locks. Other names just play the clip and keep their status. Switching off writes
    /// STAND directly, bypassing the table.
    /// </summary>
    private void SetVictory(bool bOn)
    {
        if (bOn)
        {
            if (mObjectName == "person_kanu" || mObjectName == "person_joun" || mObjectName == "person_zangbi")
            {
                SetPersonStatus(PERSON_STATUS.PERSON_STATUS_VICTORY, true);
            }

            mPersonAni.Play("Victory");
        }
        else
        {
            mPersonStatus = PERSON_STATUS.PERSON_STATUS_STAND;
            mPersonAni.Play("Stand");
        }
    }

    /// <summary>
    /// Appends a key with its time unless it repeats the last recorded key. When the list reaches
    /// 16 entries the oldest five are removed, leaving 11. Holding up-right alternates R and U, so
    /// both keep being recorded.
    /// </summary>
    private void insertJoyCmd(string CmdKey)
    {
        if (lastJoyCmd != CmdKey)
        {
            mArrCommand.Add(new object[] {CmdKey, Time.time});
            lastJoyCmd = CmdKey;
        }

        if (mArrCommand.Count > 15)
        {
            mArrCommand.RemoveRange(0, 5);
        }
    }

    /// <summary>
    /// Stores the direction pair and records it in the command history. Input is dropped at 0 HP or
    /// during a warp, and zeros record nothing. The sprite turns only on the ground, outside
    /// attacks and while not running on a horse.
    /// </summary>
    private void OnMove(int[] hori_vert)
    {
        if (mNowHP == 0)
            return;

        if (bNowWarping)
            return;

        moveHori = hori_vert[0];
        moveVert = hori_vert[1];


        if (moveHori > 0)
        {
            insertJoyCmd("R");
        }
        else if (moveHori < 0)
        {
            insertJoyCmd("L");
        }

        if (moveVert > 0)
        {
            insertJoyCmd("U");
        }
        else if (moveVert < 0)
        {
            insertJoyCmd("D");
        }

        if (moveHori != 0 && mJumpState == 0
            && !mAttackState
            && !mIsHorseRun
            )
        {
            if (moveHori > 0)
            {
                SetFlipRight(true);
            }
            if (moveHori < 0)
            {
                SetFlipRight(false);
            }
        }
    }

    /// <summary>
    /// Dismounts, but only when the table accepts STAND from the current horse status. The horse
    /// reappears at the rider's spot and is forced to STAND, and mHorseWait blocks remounting for 1
    /// s.
    /// </summary>
    private void OnEndHorse()
    {
        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
        {
            mHorseObject.vInitPos = new Vector3(vInitPos.x, vInitPos.y, vInitPos.z);
            MeshRenderer mesh2 = mHorseObject.personObject.gameObject.GetComponent<MeshRenderer>();
            mesh2.enabled = true;
            MeshRenderer mesh2s = mHorseObject.shadowObject.gameObject.GetComponent<MeshRenderer>();
            mesh2s.enabled = true;
            mHorseObject.OnSetCatched(PERSON_STATUS.PERSON_STATUS_STAND, this);
            mPersonAni.Play("Stand");
            mIsRideHorse = false;
            mHorseWait = 1f;
        }
    }

    /// <summary>
    /// Routes a button press: Z attacks, X jumps or acts downward, C runs OnButton_Pum. Z and X
    /// within 0.05 s of each other, in either order, make an escape. The first press's action is
    /// delayed 0.05 s by Invoke so the second can cancel it. Example: Z at 1.00 schedules the
    /// attack for 1.05, and X at 1.03 sees Z 0.03 s earlier, cancels it and escapes.
    /// </summary>
    private void OnButton(string sName)
    {
        if (mNowHP == 0)
            return;

        insertJoyCmd(sName);

        float time = Time.time;
        float dis = time - LastKeyTime;
        if (sName == "Z")
        {
            // Clearing the last key lets the next Z be recorded even when nothing came between,
            // which the command patterns with two Z presses need.
            lastJoyCmd = string.Empty;
            if (lastButtonName == "X" && dis <= 0.05f)
            {
                CancelInvoke("OnButton_Jump");
                OnButton_Escape();
                lastButtonName = string.Empty;
            }
            else
            {
                // In the air, Z acts at once as a jump attack with a 0.1 s hitbox instead of being
                // delayed.
                if (mJumpState > 0)
                {
                    //status
                    if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_JUMP_ATTACK))
                    {
                        mPersonAni.Play("JumpAttack");
                        SetAttackBlock(BLOCK_JumpAttack, mIsRight, 0.1f);
                    }
                }
                else
                {
                    Invoke("InvokeButton_Attack", 0.05f);
                }
            }
        }
        else if (sName == "X")
        {
            if (lastButtonName == "Z" && dis <= 0.05f)
            {
                CancelInvoke("InvokeButton_Attack");
                OnButton_Escape();
                lastButtonName = string.Empty;
            }
            else
            {
                // Down held: when riding, X dismounts; on foot, it starts the low attack after the
                // same 0.05 s delay. The horse branch applies only when a horse object is set.
                if (moveVert < -0.8f && ((!mIsRideHorse) || (mIsRideHorse && mHorseObject != null)))
                {
                    //do down attack
                    if (mIsRideHorse)
                    {
                        OnEndHorse();
                    }
                    else
                    {
                        Invoke("OnButton_CmdLowAttack", 0.05f);
                    }
                }
                else
                {
                    // A jump is not started while already airborne.
                    if (mJumpState == 0)
                    {
                        Invoke("OnButton_Jump", 0.05f);
                    }
                }
            }
        }
        else if (sName == "C")
        {
            OnButton_Pum();
        }
        else if (sName == "C1")
        {
            Debug.Log("C1");
        }
        else if (sName == "C2")
        {
            Debug.Log("C2");
        }


        // Remembered for pairing with the next press, whatever the button was.
        lastButtonName = sName;
        LastKeyTime = time;
    }

    /// <summary>
    /// Delayed Z press. It reads the newest one to four history entries, newest first. Z, U, D
    /// within 0.5 s, meaning D then U then Z, fires the low-high attack; with four entries one
    /// other key may sit between U and D. Example: D at 2.0, U at 2.1 and Z at 2.3 span 0.3 s and
    /// match. Otherwise a normal attack follows.
    /// </summary>
    void InvokeButton_Attack()
    {
        if (mNowHP == 0)
            return;

        sDebugFunc = "InvokeButton_Attack";
        Debug.Log(sDebugFunc);


        bool bAttackCmd = false;
        if (mArrCommand.Count >= 3)
        {
            int _cnt = mArrCommand.Count;
            // Only the newest four entries are read; unread slots stay null.
            if (_cnt > 4)
                _cnt = 4;

            string[] arrCmd = new string[4];
            float[] TimeG = new float[4];

            for (int i = 0; i < _cnt; i++)
            {
                var _obj = mArrCommand[mArrCommand.Count - i - 1];
                object[] _objArr = (object[]) _obj;
                arrCmd[i] = (string) _objArr[0];
                TimeG[i] = (float) _objArr[1];
            }

            if (_cnt >= 3)
            {
                if (arrCmd[0] == "Z" && arrCmd[1] == "U" && arrCmd[2] == "D")
                {
                    if (TimeG[0] - TimeG[2] < 0.5f)
                    {
                        bAttackCmd = true;
                        mArrCommand.Clear();
                        OnButton_CmdLowHighAttack();
                    }
                }
            }
            if (_cnt == 4 && !bAttackCmd)
            {
                if (arrCmd[0] == "Z" && arrCmd[1] == "U" && arrCmd[3] == "D")
                {
                    if (TimeG[0] - TimeG[3] < 0.5f)
                    {
                        bAttackCmd = true;
                        mArrCommand.Clear();
                        OnButton_CmdLowHighAttack();
                    }
                }
            }
        }

        if (!bAttackCmd)
        {
            OnButton_Attack();
        }
    }

    /// <summary>
    /// Starts a hold on targetObj. Its name must begin with "person_", it must be standing or
    /// walking, and this Person's table must accept CATCH. On success this Person stops any slide
    /// or warp, drops its active hitbox, moves to the midpoint, hides the target and marks it
    /// CATCHED. Example: holder x 300 and target x 401 give (int)350.5 = 350.
    /// </summary>
    private bool CatchEnemyProc(Person targetObj)
    {
        sDebugFunc = "CatchEnemyProc";
        Debug.Log(sDebugFunc);
        String sTpName = targetObj.mObjectName;
        if (sTpName.Substring(0, 7) == "person_")
        {
            bool bCatchFlag = false;
            if ((
                    targetObj.mPersonStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    targetObj.mPersonStatus == PERSON_STATUS.PERSON_STATUS_WALK)
                )
            {
                bCatchFlag = true;
            }

            if (!bCatchFlag)
                return false;

            sCatchName = sTpName.Substring(7);
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_CATCH))
            {
                Debug.Log("캐치");

                // A dash or lunge that lands on someone stops sliding here, and InvokeWarp will
                // not end it later.
                bNowForce = false;

                bNowWarping = false;
                CancelInvoke("InvokeWarp");
                CancelInvoke("InvokeWarpWait");

                if (mLastBlock != null)
                {
                    mLastBlock.SetActive(false);
                    mLastBlock = null;
                }
                LRForceMax = 0f;

                mEnemyObject = targetObj;
                // Only the holder's position is set to the midpoint; the target follows because
                // FixedUpdate drags it onto the holder during the catch statuses.
                int target_x = (int) ((vInitPos.x + mEnemyObject.vInitPos.x)/2);
                int target_y = (int) ((vInitPos.y + mEnemyObject.vInitPos.y)/2);
                int target_z = (int) ((vInitPos.z + mEnemyObject.vInitPos.z)/2);

                vInitPos = new Vector3(target_x, target_y, target_z);
                MeshRenderer mesh2 = mEnemyObject.personObject.gameObject.GetComponent<MeshRenderer>();
                mesh2.enabled = false;
                MeshRenderer mesh2s = mEnemyObject.shadowObject.gameObject.GetComponent<MeshRenderer>();
                mesh2s.enabled = false;

                string catchAni = "Catch_" + sCatchName;
                mPersonAni.Play(catchAni);
                mIsCatchEnemy = true;
                mCatchAttackCnt = 0;
                // Random variant 1 or 2 for the first hack. GoHack replaces it when a direction is
                // held.
                HackNum = (Random.Range(0, 100)%2) + 1;
                // The target is forced to CATCHED, which its own table never leaves; the holder
                // releases it later by force.
                mEnemyObject.OnSetCatched(PERSON_STATUS.PERSON_STATUS_CATCHED, this);
                // A normal hold ends after 1 s unless a hack, catch attack or throw reschedules or
                // cancels OnEndCatch.
                if (bIsSOS == false)
                {
                    Invoke("OnEndCatch", 1f);
                }
                else
                {
                    bIsSOS = false;
                    SOS_PROC_1();
                }
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Last SOS step. The victim is faded and, unless it is a main player, removed. The holder
    /// stands with a 1 s catch cooldown instead of the usual 0.1 s.
    /// </summary>
    private void SOS_PROC_6()
    {
        mEnemyObject.SOS_ATTACKED2();

        mIsCatchEnemy = false;
        mAttackState = false;
        mCatchWait = 1f;
        mPersonAni.Play("Stand");
        mPersonStatus = PERSON_STATUS.PERSON_STATUS_STAND;
    }

    /// <summary>
    /// Victim side of the SOS. HP goes to 0, Death2 plays and DEATH is forced. Unlike SetDeath, it
    /// starts no death arc and schedules no Revive.
    /// </summary>
    public void SOS_ATTACKED1()
    {
        mNowHP = 0;
        mPersonAni.Play("Death2");
        SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DEATH, true);
    }

    /// <summary>
    /// Halves the alpha. A victim that is not a main player asks the controller to destroy it; main
    /// players stay on the field, faded.
    /// </summary>
    public void SOS_ATTACKED2()
    {
        // 아웃 처리
        tk2dSprite _tpSprite = personObject.GetComponent<tk2dSprite>();
        _tpSprite.color = new Color(_tpSprite.color.r, _tpSprite.color.g, _tpSprite.color.b, 0.5f);
        if (!IsMainPlayer && mGameController != null)
        {
            mGameController.SendMessage("DestroyPlayer", this.gameObject);
        }
    }

    /// <summary>
    /// Ends the SOS clip and electric effect, restores the shadow and hides the effect layers, then
    /// puts the victim back 5 units deeper and shows it. FixedUpdate recomputes y from z, so the
    /// visible shift comes from the z offset: 5 / 2 * 3 = 7.5 up. The victim is then killed, and
    /// the holder recovers 3 s later.
    /// </summary>
    private void SOS_PROC_5()
    {
        mPersonAni.Play("SOS_END");
        mGameController.mSOS_ELEC.SetActive(false);

        MeshRenderer mesh2 = shadowObject.GetComponent<MeshRenderer>();
        mesh2.enabled = true;

        HackHeight = 0;
        if (nxb != null)
        {
            nxb.SetActive(false);
        }
        if (nxf != null)
        {
            nxf.SetActive(false);
        }
        if (nmb != null)
        {
            nmb.SetActive(false);
        }
        if (nmf != null)
        {
            nmf.SetActive(false);
        }

        mEnemyObject.vInitPos = new Vector3(vInitPos.x, vInitPos.y + 5, vInitPos.z + 5);
        MeshRenderer mesh3 = mEnemyObject.personObject.gameObject.GetComponent<MeshRenderer>();
        mesh3.enabled = true;
        MeshRenderer mesh3s = mEnemyObject.shadowObject.gameObject.GetComponent<MeshRenderer>();
        mesh3s.enabled = true;

        mEnemyObject.SOS_ATTACKED1();

        Invoke("SOS_PROC_6", 3f);
    }

    /// <summary>
    /// Second strike clip, chosen by the victim's name. Other names keep the current clip, and the
    /// chain still moves on after 0.6 s.
    /// </summary>
    private void SOS_PROC_4()
    {
        if (mEnemyObject.mObjectName == "person_kanu")
        {
            mPersonAni.Play("Nc_kanu2");
        }
        else if (mEnemyObject.mObjectName == "person_zangbi")
        {
            mPersonAni.Play("Nc_zangbi2");
        }
        else if (mEnemyObject.mObjectName == "person_joun")
        {
            mPersonAni.Play("Nc_joun2");
        }

        Invoke("SOS_PROC_5", 0.6f);
    }

    /// <summary>
    /// First strike clip, chosen by the victim's name, followed by SOS_PROC_4 after 0.5 s.
    /// </summary>
    private void SOS_PROC_3()
    {
        if (mEnemyObject.mObjectName == "person_kanu")
        {
            mPersonAni.Play("Nc_kanu1");
        }
        else if (mEnemyObject.mObjectName == "person_zangbi")
        {
            mPersonAni.Play("Nc_zangbi1");
        }
        else if (mEnemyObject.mObjectName == "person_joun")
        {
            mPersonAni.Play("Nc_joun1");
        }

        Invoke("SOS_PROC_4", 0.5f);
    }

    /// <summary>
    /// Last of the overlay flashes. With SOS_PROC_2 at time 0, the overlay turns on at 0, 0.4, 0.7
    /// and 1.1 s and off at 0.3, 0.6, 1.0 and 1.9 s.
    /// </summary>
    private void SOS_BLACK7()
    {
        mGameController.mSOS_BLACK.SetActive(false);
    }

    private void SOS_BLACK6()
    {
        mGameController.mSOS_BLACK.SetActive(true);
        Invoke("SOS_BLACK7", 0.8f);
    }

    private void SOS_BLACK5()
    {
        mGameController.mSOS_BLACK.SetActive(false);
        Invoke("SOS_BLACK6", 0.1f);
    }

    private void SOS_BLACK4()
    {
        mGameController.mSOS_BLACK.SetActive(true);
        Invoke("SOS_BLACK5", 0.3f);
    }

    private void SOS_BLACK3()
    {
        mGameController.mSOS_BLACK.SetActive(false);
        Invoke("SOS_BLACK4", 0.1f);
    }

    private void SOS_BLACK2()
    {
        mGameController.mSOS_BLACK.SetActive(true);
        Invoke("SOS_BLACK3", 0.2f);
    }

    private void SOS_BLACK1()
    {
        mGameController.mSOS_BLACK.SetActive(false);
        Invoke("SOS_BLACK2", 0.1f);
    }

    /// <summary>
    /// Opening clip by victim name and the overlay switched on. The strikes follow 0.7 s later,
    /// while SOS_BLACK1 starts the flashes after 0.3 s.
    /// </summary>
    private void SOS_PROC_2()
    {
        if (mEnemyObject.mObjectName == "person_kanu")
        {
            mPersonAni.Play("Nc_etc1");
        }
        else if (mEnemyObject.mObjectName == "person_zangbi")
        {
            mPersonAni.Play("Nc_etc2");
        }
        else if (mEnemyObject.mObjectName == "person_joun")
        {
            mPersonAni.Play("Nc_etc3");
        }

        Invoke("SOS_PROC_3", 0.7f);

        mGameController.mSOS_BLACK.SetActive(true);
        Invoke("SOS_BLACK1", 0.3f);
    }

    /// <summary>
    /// Timed SOS chain: effect, then the etc, Nc1 and Nc2 clips, then release after 0.3, 0.7, 0.5
    /// and 0.6 s. The victim is dropped dead and removed, and the holder stands 3 s later. The
    /// SOS_BLACK steps flash the black overlay at the same time.
    /// </summary>
    private void SOS_PROC_1()
    {
        if (mEnemyObject == null)
            return;

        mGameController.mSOS_ELEC.SetActive(true);
        var s = mGameController.mSOS_ELEC.GetComponent<ElecController>();
        s.goElecPlay();

        Invoke("SOS_PROC_2", 0.3f);
    }

    //TRIGER PROCESSS
    public void OnTrig(bool bEnter, Person targetObj)
    {
        // Called with another Person whose body trigger this one entered or left. A main player
        // shows the other's portrait, and "person_yupo" in ATTACK_AKUMA touching kanu/joun/zangbi
        // arms the SOS. Only on enter does the other turn to face this one and this one try to
        // mount or catch. Each catch path needs no slide, no current hold and a zero catch
        // cooldown.
        if (mNowHP == 0)
            return;

        sDebugFunc = "OnTrig";
        Debug.Log("OnTrig:" + targetObj.mObjectName);
        if (IsMainPlayer)
        {
            // The portrait key is the text between the first and second underscore, so
            // "person_kanu" gives "kanu".
            string tpName = targetObj.mObjectName.Split('_')[1];
            if (mGameController != null)
            {
                if (Is1P)
                {
                    mGameController.mUiController.SetDispThumb(UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_TARGET,
                        tpName);
                }
                else
                {
                    mGameController.mUiController.SetDispThumb(UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_TARGET,
                        tpName);
                }
            }
        }

        if (mObjectName == "person_yupo")
        {
            if (targetObj.mObjectName == "person_kanu" || targetObj.mObjectName == "person_joun" ||
                targetObj.mObjectName == "person_zangbi")
            {
                // The dash slide stops at the contact point.
                bNowForce = false;
                if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA)
                {
                    //성옥살
                    mGameController.mIsSOS = true;
                    bIsSOS = true;
                    Debug.Log("순옥살 GO");
                }
            }
        }

        if (bEnter)
        {
            float _myX = gameObject.transform.position.x;
            float _targetX = targetObj.transform.position.x;
            // The other turns toward this one: if this one is further right, the other faces
            // right.
            if (_myX > _targetX)
            {
                targetObj.SetFlipRight(true);
            }
            else if (_myX < _targetX)
            {
                targetObj.SetFlipRight(false);
            }

            // kanu/zangbi/joun can mount a horse or catch anyone else. The listed enemy names,
            // including "person_horse" itself, can only catch non-horses. Any other name never
            // catches here.
            if (mObjectName == "person_kanu" || mObjectName == "person_zangbi" || mObjectName == "person_joun")
            {
                if (!bNowForce)
                {
                    if (targetObj.mObjectName == "person_horse" && !mIsRideHorse && mHorseWait == 0f &&
                        !mIsCatchEnemy)
                    {
                        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_STAND))
                        {
                            LRForceMax = 0f;
                            mHorseObject = targetObj;
                            // Rider and horse meet at the midpoint, truncated to whole units, and
                            // the horse then follows the rider every step.
                            int target_x = (int) ((vInitPos.x + mHorseObject.vInitPos.x)/2);
                            int target_y = (int) ((vInitPos.y + mHorseObject.vInitPos.y)/2);
                            int target_z = (int) ((vInitPos.z + mHorseObject.vInitPos.z)/2);

                            vInitPos = new Vector3(target_x, target_y, target_z);
                            MeshRenderer mesh2 = mHorseObject.personObject.gameObject.GetComponent<MeshRenderer>();
                            mesh2.enabled = false;
                            MeshRenderer mesh2s = mHorseObject.shadowObject.gameObject.GetComponent<MeshRenderer>();
                            mesh2s.enabled = false;

                            mHorseObject.OnSetCatched(PERSON_STATUS.PERSON_STATUS_CATCHED, this);
                            mPersonAni.Play("Horse_Stand");
                            mIsRideHorse = true;
                            mIsHorseRun = false;
                        }
                    }
                    else if (targetObj.mObjectName != "person_horse" && mCatchWait == 0f && !mIsCatchEnemy)
                    {
                        CatchEnemyProc(targetObj);
                    }
                }
            }
            else if (mObjectName == "person_yupo" || mObjectName == "person_hahudon" ||
                     mObjectName == "person_huger" || mObjectName == "person_seohwang" ||
                     mObjectName == "person_boo" || mObjectName == "person_s1boo" ||
                     mObjectName == "person_bow" || mObjectName == "person_s1bow" ||
                     mObjectName == "person_catchman" || mObjectName == "person_s1catchman" ||
                     mObjectName == "person_knife" || mObjectName == "person_s1knife" ||
                     mObjectName == "person_japzol" || mObjectName == "person_s1japzol" ||
                     mObjectName == "person_s2japzol" || mObjectName == "person_horse")
            {
                // A non-horse target of any name can be caught, provided it is standing or
                // walking.
                if (!bNowForce && targetObj.mObjectName != "person_horse" && mCatchWait == 0f && !mIsCatchEnemy)
                {
                    CatchEnemyProc(targetObj);
                }
            }
        }
    }

    /// <summary>
    /// Timer that ends a hold, and does nothing when no one is held. If the holder is still in NC
    /// after a hack, it returns to CATCH and waits one more second. Otherwise it restores the
    /// holder's shadow, sword and effect layers, forces STAND, puts the captive at the holder's
    /// position in STAND and visible again, and sets a 0.1 s catch cooldown.
    /// </summary>
    private void OnEndCatch()
    {
        sDebugFunc = "OnEndCatch";
        Debug.Log(sDebugFunc);
        if (mIsCatchEnemy)
        {
            if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_NC)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_CATCH))
                {
                    mAttackState = true;
                    mbAttackSuccess = false;
                    string catchAni = "Catch_" + sCatchName;
                    mPersonAni.Play(catchAni);
                    Invoke("OnEndCatch", 1f);
                }
            }
            else
            {
                MeshRenderer mesh2 = shadowObject.GetComponent<MeshRenderer>();
                mesh2.enabled = true;
                if (mObjectName == "person_hahudon" && swordObject != null)
                {
                    MeshRenderer meshSword = swordObject.GetComponent<MeshRenderer>();
                    meshSword.enabled = true;
                }
                HackHeight = 0;
                if (nxb != null)
                {
                    nxb.SetActive(false);
                }
                if (nxf != null)
                {
                    nxf.SetActive(false);
                }
                if (nmb != null)
                {
                    nmb.SetActive(false);
                }
                if (nmf != null)
                {
                    nmf.SetActive(false);
                }

                if (Fly1 != null)
                {
                    Fly1.SetActive(false);
                }
                if (Fly2 != null)
                {
                    Fly2.SetActive(false);
                }

                mIsCatchEnemy = false;
                mAttackState = false;
                // Forced so the release works from any hold status; CATCH_ATTACK, for one, lists
                // only CATCH.
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND, true))
                {
                    mEnemyObject.vInitPos = new Vector3(vInitPos.x, vInitPos.y, vInitPos.z);
                    mEnemyObject.OnSetCatched(PERSON_STATUS.PERSON_STATUS_STAND, this);
                    MeshRenderer mesh2B = mEnemyObject.personObject.gameObject.GetComponent<MeshRenderer>();
                    mesh2B.enabled = true;
                    MeshRenderer mesh2s = mEnemyObject.shadowObject.GetComponent<MeshRenderer>();
                    mesh2s.enabled = true;
                    mPersonAni.Play("Stand");
                    mCatchWait = 0.1f;
                }
            }
        }
    }

    /// <summary>
    /// Stands the thrower up 0.4 s after a throw release; THROW lists STAND, so no force is needed.
    /// </summary>
    private void OnEndCatchThrowForce()
    {
        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
        {
            mPersonAni.Play("Stand");
            Debug.Log(sDebugFunc);
            mCatchWait = 0.1f;
        }
    }

    /// <summary>
    /// Clears the hold flags and returns to STAND with a 0.1 s catch cooldown; the captive is not
    /// touched here.
    /// </summary>
    private void OnEndCatchThrow()
    {
        sDebugFunc = "OnEndCatchThrow";
        Debug.Log(sDebugFunc);
        if (mIsCatchEnemy)
        {
            mIsCatchEnemy = false;
            mAttackState = false;
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
            {
                mPersonAni.Play("Stand");
                mCatchWait = 0.1f;
            }
        }
    }

    /// <summary>
    /// Lets a holder or rider set this Person's status by force, for example CATCHED when taken and
    /// STAND when released, and records who did it.
    /// </summary>
    public void OnSetCatched(PERSON_STATUS targetStatus, Person ownCatchObject)
    {

        SetPersonStatus(targetStatus, true);
        mLRClickCount = 0;
        mOwnCatchObject = ownCatchObject;
    }


    /// <summary>
    /// Sends this Person flying as a thrown body. It becomes visible again, is forced to DIE1 with
    /// mIsDie1 = 1 so further hits are ignored, and gets a jump of force j toward LR plus a slide
    /// {LR, f1, f2}. On landing FixedUpdate sees mIsDie1 and calls OnEndCatchThrowDie2. Example: j
    /// of 300 rises for about 0.225 s to about 28 units.
    /// </summary>
    private void CatchThrowDie1(int LR, float j, float f1, float f2)
    {
        sDebugFunc = "CatchThrowDie1";
        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
        {
            MeshRenderer mesh2 = personObject.gameObject.GetComponent<MeshRenderer>();
            mesh2.enabled = true;
            MeshRenderer mesh3 = shadowObject.GetComponent<MeshRenderer>();
            mesh3.enabled = true;
            OnSetCatched(PERSON_STATUS.PERSON_STATUS_DIE1, this);
            mPersonAni.Play("Death1");
            mIsDie1 = 1;
            Jump(j, LR);
            AddForce(new float[3] {LR, f1, f2});
        }
    }

    /// <summary>
    /// "person_yupo" is thrown lower, with 200 instead of 300, and slides {8, 8} instead of {8, 7}.
    /// InvokeDelayThrow reaches this by SendMessage, and the hit reactions call it directly.
    /// </summary>
    public void OnEndCatchThrowDie1(int LR)
    {
        if (mObjectName == "person_yupo")
        {
            CatchThrowDie1(LR, 200f, 8f, 8f);
        }
        else
        {
            CatchThrowDie1(LR, 300f, 8f, 7f);
        }
    }

    /// <summary>
    /// Finisher of a catch attack series, reached by SendMessage from OnEndCatchBlock: a short hop
    /// of 100 with a {4, 4} slide.
    /// </summary>
    public void OnEndCatchAttack3Die1(int LR)
    {
        CatchThrowDie1(LR, 100f, 4f, 4f);
    }

    /// <summary>
    /// On landing from a throw: DIE1 becomes DIE2, Death2 plays, and mDieWait gives 1 s on the
    /// ground before FixedUpdate tries STAND. If the table refuses DIE2, none of this happens and
    /// mIsDie1 stays 1.
    /// </summary>
    private void OnEndCatchThrowDie2()
    {
        sDebugFunc = "OnEndCatchThrowDie2";
        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE2))
        {
            mIsDie1 = 2;
            mPersonAni.Play("Death2");
            mDieWait = 1f;
        }
    }

    /// <summary>
    /// Called by this Person's own hitbox with the Person it touched. It tracks that Person in
    /// attackedObj and marks the attack successful on both enter and exit, which opens the next
    /// combo step.
    /// </summary>
    public void OnAttackTrig(bool bEnter, Person targetObj, string AttackName)
    {
        if (bEnter)
        {
            attackedObj = targetObj;
        }
        else
        {
            if (attackedObj == targetObj)
            {
                attackedObj = null;
            }
        }

        mbAttackSuccess = true;
    }

    /// <summary>
    /// End of hit stun, scheduled by the hit reactions. It forces the mounted or standing idle
    /// status back whatever the current status is.
    /// </summary>
    private void OnDamageEnd()
    {
        mAttackedState = false;

        sDebugFunc = "OnDamageEnd";

        if (mIsRideHorse)
        {
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_STAND, true))
            {
                mPersonAni.Play("Horse_Stand");
            }
        }
        else
        {
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND, true))
            {
                mPersonAni.Play("Stand");
            }
        }
    }

    //사망 처리
    public void DeathJump(float deathpForceInit, int LR)
    {
        // Starts the death arc from the current sprite height; LR of -1 or 1 drifts left or right
        // while airborne.
        mDeathState = 1;
        DeathHeightNow = personObject.transform.localPosition.y;
        DeathHeightForce = deathpForceInit;
        DeathLR = LR;
    }

    /// <summary>
    /// Runs 5 s after SetDeath. A main player with lives left spends one, calls the controller's
    /// RevivePlayer for its side, and drops in: the jump starts 400 units above the current sprite
    /// height with an upward force of 300, alpha returns to 1, and both transforms are written at
    /// once the way Update does. HP is not changed here. Otherwise a main player gets the continue
    /// text and others nothing.
    /// </summary>
    private void Revive()
    {
        if (IsMainPlayer && mLife > 0)
        {
            mLife--;
            mJumpState = 1;
            jumpHeightNow = personObject.transform.localPosition.y + 400f;
            jumpHeightForce = 300f;
            jumpLR = 0;
            if (Is1P)
            {
                if (mGameController != null)
                {
                    mGameController.RevivePlayer(true);
                }
            }
            else
            {
                if (mGameController != null)
                {
                    mGameController.RevivePlayer(false);
                }
            }

            mDeathState = 0;
            nDeath = 0;
            tk2dSprite _tpSprite = personObject.GetComponent<tk2dSprite>();
            _tpSprite.color = new Color(_tpSprite.color.r, _tpSprite.color.g, _tpSprite.color.b, 1.0f);

            mNowJumpPos = Mathf.RoundToInt(jumpHeightNow);
            mNowAirtweenPos = Mathf.RoundToInt(airtweenCurr);
            mNowHackHeight = Mathf.RoundToInt(HackHeight);
            personObject.transform.localPosition = new Vector3(0f,
                mBaseYPos
                + Mathf.RoundToInt(jumpHeightNow)
                + (nowAniDeath2 ? 0 : mNowAirtweenPos)
                + Mathf.RoundToInt(HackHeight), 0f);


            transform.localPosition = new Vector3(
                Mathf.RoundToInt(vInitPos.x),
                Mathf.RoundToInt(vInitPos.y),
                Mathf.RoundToInt(vInitPos.z));
            mPersonAni.Play("Stand");
            // The forced JUMP lets the normal landing code set STAND and play the Stand clip.
            SetPersonStatus(PERSON_STATUS.PERSON_STATUS_JUMP, true);
        }
        else
        {
            if (IsMainPlayer)
            {
                mGameController.mUiController.ShowContinueText(Is1P, true);
            }
        }
    }

    /// <summary>
    /// Kills this Person once; later calls return while nDeath is above 0. A rider is dismounted
    /// and the horse forced to HORSE_STAND at its spot, and a holder releases its captive. Then the
    /// jump and attack flags clear, DEATH is forced, Death1 plays and the death arc drifts backward
    /// from the facing. Revive is scheduled for every Person but acts only for main players.
    /// </summary>
    public void SetDeath()
    {
        if (nDeath > 0)
        {
            return;
        }

        if (mIsRideHorse)
        {
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND, true))
            {
                mHorseObject.vInitPos = new Vector3(vInitPos.x, vInitPos.y, vInitPos.z);
                MeshRenderer mesh2A = mHorseObject.personObject.gameObject.GetComponent<MeshRenderer>();
                mesh2A.enabled = true;
                MeshRenderer mesh2sA = mHorseObject.shadowObject.GetComponent<MeshRenderer>();
                mesh2sA.enabled = true;
                mHorseObject.OnSetCatched(PERSON_STATUS.PERSON_STATUS_HORSE_STAND, this);
                mPersonAni.Play("Stand");
                mIsRideHorse = false;
                mHorseWait = 1f;
            }
        }
        else if (mIsCatchEnemy)
        {
            OnEndCatch();
        }
        mAttackState = false;
        mAttackedState = false;
        jumpHeightNow = 0f;
        mJumpState = 0;
        nDeath = 1;
        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DEATH, true))
        {
            mPersonAni.Play("Death1");
            DeathJump(500f, mIsRight ? -1 : 1);
        }
 
        Invoke("Revive", 5);
    }

    /// <summary>
    /// Applies fixed damage outside the hitbox path, used by catch hits, grabs and hacks. HP never
    /// goes below 0, and damage equal to HP also ends at 0: HP 12 with damage 12 or 15 gives 0. A
    /// main player updates its own bar and shows the attacker; an enemy updates the bar on the
    /// attacker's side and shows itself. At 0 HP any pending stun end is cancelled and SetDeath
    /// runs.
    /// </summary>
    public void OnDirectAttacked(Person targetObj, string AttackName, int nDamage)
    {
        if (mNowHP > nDamage)
        {
            mNowHP -= nDamage;
            Debug.Log(nDamage + "데미지 먹음, 현재HPP:" + mNowHP);
        }
        else
        {
            Debug.Log(IsMainPlayer + " =>데미지 0됨");
            mNowHP = 0;
        }
        if (IsMainPlayer)
        {
            Debug.Log(mObjectName + " " + nDamage + ": 주인공이 데이미 먹음");
            if (mGameController != null)
            {
                mGameController.mUiController.SetHpp(Is1P, true, mMaxHP, mNowHP);
            }
            // The attacker's name needs an underscore, or the split has no second part to read.
            string tpName = targetObj.mObjectName.Split('_')[1];
            if (mGameController != null)
            {
                if (Is1P)
                {
                    mGameController.mUiController.SetDispThumb(
                        UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_TARGET, tpName);
                }
                else
                {
                    mGameController.mUiController.SetDispThumb(
                        UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_TARGET, tpName);
                }
            }
        }
        else
        {
            Debug.Log(mObjectName + " " + nDamage + ": 적이 데이미 먹음");
            if (mGameController != null)
            {
                mGameController.mUiController.SetHpp(targetObj.Is1P, false, mMaxHP, mNowHP);
            }
            string tpName2 = mObjectName.Split('_')[1];
            if (mGameController != null)
            {
                if (targetObj.Is1P)
                {
                    mGameController.mUiController.SetDispThumb(
                        UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_TARGET, tpName2);
                }
                else
                {
                    mGameController.mUiController.SetDispThumb(
                        UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_TARGET, tpName2);
                }
            }
        }
        if (mNowHP == 0)
        {
            CancelInvoke("OnDamageEnd");
            SetDeath();
            return;
        }
    }

    /// <summary>
    /// Plays the hurt clip that matches whether this Person is riding.
    /// </summary>
    private void playDamage()
    {
        if (mIsRideHorse)
        {
            mPersonAni.Play("Horse_Damage");
        }
        else
        {
            mPersonAni.Play("Damage");
        }
    }

    /// <summary>
    /// Hit by a projectile. Damage is fixed by item name: BowArrow 10, BooBomb 50, SeohwangSword
    /// and HahudonSword 25, anything else 1, clamped at 0 as in OnDirectAttacked. After the UI
    /// update and the death check, the victim faces the attacker. An arrow stuns for 0.7 s with a
    /// push, and the three heavier items knock the victim down.
    /// </summary>
    private void AttackedItem(Person targetObj, string AttackName, string AttackItem)
    {
        Debug.Log("공격받음:" + targetObj.mObjectName + "//" + AttackName + "_" + AttackItem);

        int HitHPP = 0;
        if (AttackItem == "BowArrow")
        {
            HitHPP = 10;
        }
        else if (AttackItem == "BooBomb")
        {
            HitHPP = 50;
        }
        else if (AttackItem == "SeohwangSword")
        {
            HitHPP = 25;
        }
        else if (AttackItem == "HahudonSword")
        {
            HitHPP = 25;
        }
        else
        {
            HitHPP = 1;
        }

        if (mNowHP > HitHPP)
        {
            mNowHP -= HitHPP;
        }
        else
        {
            mNowHP = 0;
        }
        if (IsMainPlayer)
        {
            if (mGameController != null)
            {
                mGameController.mUiController.SetHpp(Is1P, true, mMaxHP, mNowHP);
            }
            string tpName = targetObj.mObjectName.Split('_')[1];
            if (mGameController != null)
            {
                if (Is1P)
                {
                    mGameController.mUiController.SetDispThumb(
                        UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_TARGET, tpName);
                }
                else
                {
                    mGameController.mUiController.SetDispThumb(
                        UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_TARGET, tpName);
                }
            }
        }
        else
        {
            if (mGameController != null)
            {
                mGameController.mUiController.SetHpp(targetObj.Is1P, false, mMaxHP, mNowHP);
            }
            string tpName2 = mObjectName.Split('_')[1];
            if (mGameController != null)
            {
                if (targetObj.Is1P)
                {
                    mGameController.mUiController.SetDispThumb(
                        UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_TARGET, tpName2);
                }
                else
                {
                    mGameController.mUiController.SetDispThumb(
                        UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_TARGET, tpName2);
                }
            }
        }
        if (mNowHP == 0)
        {
            CancelInvoke("OnDamageEnd");
            SetDeath();
            return;
        }

        // Turns toward the attacker: an attacker further left makes this Person face left.
        if (gameObject.transform.position.x > targetObj.transform.position.x)
        {
            SetFlipRight(false);
        }
        else
        {
            SetFlipRight(true);
        }
        // Any earlier stun end is dropped so the new reaction sets its own timer.
        CancelInvoke("OnDamageEnd");
        mAttackedState = false;
        if (AttackItem == "BowArrow")
        {
            mAttackedState = true;
            // Push away from the facing, which now points at the attacker: {direction, 8 per step,
            // decay 80}.
            AddForce(new float[] {mIsRight ? -1 : 1, 8f, 80f});
            playDamage();
            Invoke("OnDamageEnd", 0.7f);
        }
        else if (AttackItem == "BooBomb")
        {
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
        else if (AttackItem == "SeohwangSword")
        {
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
        else if (AttackItem == "HahudonSword")
        {
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
    }

    //AttackedProc
    public void OnCatchDamaged(int nType, Person targetObj)
    {
        // Damage taken while holding or riding, read from the attacker's active hitbox when it has
        // one. nType 2 is a riding hit: hurt clip, 0.4 s stun and a small push. nType 1 releases
        // the captive the way OnEndCatch does, then stuns and pushes the holder. Other values only
        // apply the damage.
        if (targetObj.mLastBlock != null)
        {
            AttackDamage _tpDMG = targetObj.mLastBlock.GetComponent<AttackDamage>();
            if (mNowHP > _tpDMG.Damage)
            {
                mNowHP -= _tpDMG.Damage;
            }
            else
            {
                mNowHP = 0;
            }
            if (IsMainPlayer)
            {
                if (mGameController != null)
                {
                    mGameController.mUiController.SetHpp(Is1P, true, mMaxHP, mNowHP);
                }
                string tpName = targetObj.mObjectName.Split('_')[1];
                if (mGameController != null)
                {
                    if (Is1P)
                    {
                        mGameController.mUiController.SetDispThumb(
                            UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_TARGET, tpName);
                    }
                    else
                    {
                        mGameController.mUiController.SetDispThumb(
                            UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_TARGET, tpName);
                    }
                }
            }
            else
            {
                if (mGameController != null)
                {
                    mGameController.mUiController.SetHpp(targetObj.Is1P, false, mMaxHP, mNowHP);
                }
                string tpName2 = mObjectName.Split('_')[1];
                if (mGameController != null)
                {
                    if (targetObj.Is1P)
                    {
                        mGameController.mUiController.SetDispThumb(
                            UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_TARGET, tpName2);
                    }
                    else
                    {
                        mGameController.mUiController.SetDispThumb(
                            UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_TARGET, tpName2);
                    }
                }
            }
        }

        if (mObjectName == "person_kanu")
        {
            Debug.Log("누군가를 잡고있는 상태에서 공격받음:  " + nType + "   현재상태:" + getPersonStatus());
        }
        if (nType == 2)
        {
            Debug.Log("말타고 있는 상태 데미지");

            playDamage();
            Invoke("OnDamageEnd", 0.4f);
            mAttackedState = true;
            AddForce(new float[] {mIsRight ? -1 : 1, 4f, 80f});
        }
        else if (nType == 1)
        {
            MeshRenderer mesh2 = shadowObject.GetComponent<MeshRenderer>();
            mesh2.enabled = true;
            if (mObjectName == "person_hahudon" && swordObject != null)
            {
                MeshRenderer meshSword = swordObject.GetComponent<MeshRenderer>();
                meshSword.enabled = true;
            }

            HackHeight = 0;
            if (nxb != null)
            {
                nxb.SetActive(false);
            }
            if (nxf != null)
            {
                nxf.SetActive(false);
            }
            if (nmb != null)
            {
                nmb.SetActive(false);
            }
            if (nmf != null)
            {
                nmf.SetActive(false);
            }
            if (Fly1 != null)
            {
                Fly1.SetActive(false);
            }
            if (Fly2 != null)
            {
                Fly2.SetActive(false);
            }
            mIsCatchEnemy = false;
            mAttackState = false;
            HackComplete = true;
            // Forced so the release works from any hold status, including CATCH_ATTACK.
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND, true))
            {
                mEnemyObject.vInitPos = new Vector3(vInitPos.x, vInitPos.y, vInitPos.z);
                mEnemyObject.OnSetCatched(PERSON_STATUS.PERSON_STATUS_STAND, this);
                MeshRenderer mesh2B = mEnemyObject.personObject.gameObject.GetComponent<MeshRenderer>();
                mesh2B.enabled = true;
                MeshRenderer mesh2BS = mEnemyObject.shadowObject.GetComponent<MeshRenderer>();
                mesh2BS.enabled = true;
                mCatchWait = 0.1f;
                mAttackedState = true;
                AddForce(new float[] {mIsRight ? -1 : 1, 4f, 80f});
                playDamage();
                Invoke("OnDamageEnd", 0.4f);
            }
        }
        if (mNowHP == 0)
        {
            CancelInvoke("OnDamageEnd");
            SetDeath();
            return;
        }
    }

    /// <summary>
    /// Victim side of an attacker's hitbox, given the block's name and an optional item name. The
    /// checks run in a fixed order: a throw block from this Person's own captive is ignored; a
    /// holder is only made to let go; hidden, thrown or lying Persons take nothing; projectiles go
    /// to AttackedItem. Then come damage from the attacker's active block, facing, and a reaction
    /// chosen by block name.
    /// </summary>
    public void OnAttackedTrig(bool bEnter, Person targetObj, string AttackName, string AttackItem = "")
    {
        sDebugFunc = "OnAttackedTrig";

        if (AttackName == "14_Throw" && mEnemyObject == targetObj)
        {
            return;
        }

        // A holder hit by anything drops its captive and takes no damage from this hit.
        if (mIsCatchEnemy)
        {
            OnEndCatch();
            return;
        }
        // Caught Persons and ridden horses have their body renderer disabled, so this check makes
        // them immune.
        MeshRenderer mesh2 = personObject.gameObject.GetComponent<MeshRenderer>();
        if (!mesh2.enabled)
        {
            return;
        }

        if (mIsDie1 > 0)
        {
            return;
        }

        // Projectile hits carry an item name and take a separate path with fixed damage.
        if (AttackItem != string.Empty)
        {
            //도구에 맞았다!
            AttackedItem(targetObj, AttackName, AttackItem);
            return;
        }

        // Damage comes from the AttackDamage on the attacker's latest tracked block. With no block
        // tracked there is no damage, but the reaction below still runs.
        if (targetObj.mLastBlock != null)
        {
            AttackDamage _tpDMG = targetObj.mLastBlock.GetComponent<AttackDamage>();
            if (mNowHP > _tpDMG.Damage)
            {
                mNowHP -= _tpDMG.Damage;
            }
            else
            {
                mNowHP = 0;
            }
            if (IsMainPlayer)
            {
                if (mGameController != null)
                {
                    mGameController.mUiController.SetHpp(Is1P, true, mMaxHP, mNowHP);
                }
                string tpName = targetObj.mObjectName.Split('_')[1];
                if (mGameController != null)
                {
                    if (Is1P)
                    {
                        mGameController.mUiController.SetDispThumb(
                            UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_TARGET, tpName);
                    }
                    else
                    {
                        mGameController.mUiController.SetDispThumb(
                            UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_TARGET, tpName);
                    }
                }
            }
            else
            {
                if (mGameController != null)
                {
                    mGameController.mUiController.SetHpp(targetObj.Is1P, false, mMaxHP, mNowHP);
                }
                string tpName2 = mObjectName.Split('_')[1];
                if (mGameController != null)
                {
                    if (targetObj.Is1P)
                    {
                        mGameController.mUiController.SetDispThumb(
                            UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_TARGET, tpName2);
                    }
                    else
                    {
                        mGameController.mUiController.SetDispThumb(
                            UIController.DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_TARGET, tpName2);
                    }
                }
            }
            if (mNowHP == 0)
            {
                CancelInvoke("OnDamageEnd");
                SetDeath();
                return;
            }
        }

        if (gameObject.transform.position.x > targetObj.transform.position.x)
        {
            SetFlipRight(false);
        }
        else
        {
            SetFlipRight(true);
        }
        CancelInvoke("OnDamageEnd");
        mAttackedState = false;
        // Reactions by block name. Light hits stun for 0.31 to 1 s and push with {direction,
        // per-step speed, decay}. Heavy hits force DIE1 and throw this Person like a captive.
        // Attack1 is heavy only when the attacker is "person_yupo", "person_seohwang",
        // "person_huger" or "person_hahudon".
        if (AttackName == "01_Attack1")
        {
            SoundHit();
            if (targetObj.mObjectName == "person_yupo" || targetObj.mObjectName == "person_seohwang" ||
                targetObj.mObjectName == "person_huger" || targetObj.mObjectName == "person_hahudon")
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
                {
                    OnEndCatchThrowDie1(mIsRight ? -1 : 1);
                }
            }
            else
            {
                mAttackedState = true;
                // Example with a 0.02 s step while facing right: {-1, 4, 80} loses 80 * 0.02 * 1.4
                // = 2.24 in the first step and slides 1.76 * 3 = 5.28 units left, and the next
                // step exhausts it.
                AddForce(new float[] {mIsRight ? -1 : 1, 4f, 80f});
                playDamage();
                Invoke("OnDamageEnd", 0.4f);
            }
        }
        else if (AttackName == "02_Attack2")
        {
            SoundHit();
            mAttackedState = true;
            AddForce(new float[] {mIsRight ? -1 : 1, 8f, 80f});
            playDamage();
            Invoke("OnDamageEnd", 0.7f);
        }
        else if (AttackName == "03_Attack3")
        {
            SoundHit();
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
        else if (AttackName == "04_JumpAttack")
        {
            SoundHit();
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
        else if (AttackName == "05_CmdLow")
        {
            SoundHit();
            mAttackedState = true;
            AddForce(new float[] {mIsRight ? -1 : 1, 8f, 16f});
            playDamage();
            Invoke("OnDamageEnd", 0.4f);
        }
        else if (AttackName == "05_CmdLow2")
        {
            SoundHit();
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
        else if (AttackName == "06_CmdLowHigh")
        {
            SoundHit();
            mAttackedState = true;
            AddForce(new float[] {mIsRight ? -1 : 1, 16f, 160f});
            playDamage();
            Invoke("OnDamageEnd", 0.4f);
        }
        else if (AttackName == "06_CmdLowHigh2")
        {
            SoundHit();
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
        else if (AttackName == "07_Pum")
        {
            // The Pum hit makes a sound only when the victim is "person_seohwang".
            if (mObjectName == "person_seohwang")
            {
                SoundHit();
            }
            mAttackedState = true;
            AddForce(new float[] {mIsRight ? -1 : 1, 4f, 8f});
            playDamage();
            Invoke("OnDamageEnd", 1f);
        }
        else if (AttackName == "08_Escape")
        {
            SoundHit();
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
        else if (AttackName == "09_HorseAttack")
        {
            SoundHit();
            mAttackedState = true;
            AddForce(new float[] {mIsRight ? -1 : 1, 16f, 160f});
            playDamage();
            Invoke("OnDamageEnd", 1f);
        }
        else if (AttackName == "10_HorseRunAttack")
        {
            SoundHit();
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
        else if (AttackName == "11_HorseEscape")
        {
            SoundHit();
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
        else if (AttackName == "13_HorseRunSwing")
        {
            SoundHit();
            mAttackedState = true;
            AddForce(new float[] {mIsRight ? -1 : 1, 8f, 24f});
            playDamage();
            Invoke("OnDamageEnd", 0.31f);
        }
        else if (AttackName == "14_Throw" && mEnemyObject != targetObj)
        {
            SoundHit();
            Debug.Log("드로우 맞음");
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_DIE1, true))
            {
                OnEndCatchThrowDie1(mIsRight ? -1 : 1);
            }
        }
    }

    /// <summary>
    /// Switches a block on at the facing side without tracking it in mLastBlock and without a
    /// timer. A later step of the caller switches it off, as InvokeLowAttack1 and
    /// InvokeCatchAttackDummy1 do. An already active block is left alone.
    /// </summary>
    private void SetAttackBlockDummy(GameObject blockObj, bool bRight, float time)
    {
        if (blockObj.activeSelf)
        {
            return;
        }

        // The block's local x is made positive when facing right and negative when facing left, so
        // the block always sits in front.
        float x = blockObj.transform.localPosition.x;
        if (mIsRight)
        {
            blockObj.transform.localPosition = new Vector3(Mathf.Abs(x), blockObj.transform.localPosition.y,
                blockObj.transform.localPosition.z);
        }
        else
        {
            blockObj.transform.localPosition = new Vector3(-1 * Mathf.Abs(x), blockObj.transform.localPosition.y,
                blockObj.transform.localPosition.z);
        }
        blockObj.SetActive(true);
    }

    /// <summary>
    /// Starts a tracked attack, and does nothing if this block is already on. Otherwise it switches
    /// off the previous tracked block, records this one in mLastBlock, puts it in front by mIsRight
    /// and schedules OnEndAttackBlock after time seconds. Example: Attack1 with 0.2 s is live for
    /// 0.2 s unless the combo or a catch cancels the timer.
    /// </summary>
    private void SetAttackBlock(GameObject blockObj, bool bRight, float time)
    {
        sDebugFunc = "SetAttackBlock";
        if (blockObj.activeSelf)
        {
            return;
        }

        if (mLastBlock != null)
        {
            if (mLastBlock.activeSelf)
            {
                mLastBlock.SetActive(false);
            }
        }

        mLastBlock = blockObj;

        float x = blockObj.transform.localPosition.x;
        if (mIsRight)
        {
            blockObj.transform.localPosition = new Vector3(Mathf.Abs(x), blockObj.transform.localPosition.y,
                blockObj.transform.localPosition.z);
        }
        else
        {
            blockObj.transform.localPosition = new Vector3(-1 * Mathf.Abs(x), blockObj.transform.localPosition.y,
                blockObj.transform.localPosition.z);
        }
        blockObj.SetActive(true);

        Invoke("OnEndAttackBlock", time);
    }

    /// <summary>
    /// Follows a catch attack. Below catchAttackMax hits the holder returns to CATCH, replays the
    /// hold clip and rearms the 1 s release. At the maximum it plays the finisher, stands up after
    /// 0.3 s and sends the captive flying in the facing direction. Example with the default of 3:
    /// hits one and two arrive here after 0.2 s, the third arrives at once and ends the hold.
    /// </summary>
    private void OnEndCatchBlock()
    {
        sDebugFunc = "OnEndCatchBlock";
        if (mCatchAttackCnt < catchAttackMax)
        {
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_CATCH))
            {
                mAttackState = true;
                mbAttackSuccess = false;
                string catchAni = "Catch_" + sCatchName;
                mPersonAni.Play(catchAni);
                Invoke("OnEndCatch", 1f);
            }
        }
        else
        {
            CancelInvoke("OnEndCatch");
            Invoke("InvokeEndCatchAni", 0.3f);
            mPersonAni.Play("CatchAttack");
            // Facing right sends the captive to the right with 1, facing left with -1.
            mEnemyObject.gameObject.SendMessage("OnEndCatchAttack3Die1", mIsRight ? 1 : -1);
        }
    }

    /// <summary>
    /// Stand-up after the finisher; the finisher's message has already sent the captive away.
    /// </summary>
    private void InvokeEndCatchAni()
    {
        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND, true))
        {
            mIsCatchEnemy = false;
            mAttackState = false;
            mbAttackSuccess = false;
            mPersonAni.Play("Stand");
        }
    }


    /// <summary>
    /// Timer that ends the tracked block; it is ignored during a warp. By block: a jump attack
    /// returns to JUMP if still airborne; low, low-high, escape and Pum attacks return to STAND;
    /// horse attack and escape return to HORSE_STAND; the run swing repeats every 0.3 s while
    /// Horse_Swing plays; the combo blocks open or close the combo window. The block is switched
    /// off at the end.
    /// </summary>
    private void OnEndAttackBlock()
    {
        sDebugFunc = "OnEndAttackBlock";

        if (bNowWarping)
        {
            return;
        }

        if (mLastBlock != null)
        {
            if (mJumpState > 0 && mLastBlock == BLOCK_JumpAttack)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_JUMP))
                {
                    mPersonAni.Play("Jump");
                }
            }
            else if (mLastBlock == BLOCK_CmdLow2)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
                {
                    mAttackState = false;
                    mbAttackSuccess = false;
                    if (moveHori > 0)
                    {
                        SetFlipRight(true);
                    }
                    else if (moveHori < 0)
                    {
                        SetFlipRight(false);
                    }
                    BLOCK_CmdLow.SetActive(false);
                    mPersonAni.Play("Stand");
                }
            }
            else if (mLastBlock == BLOCK_CmdLowHigh2)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
                {
                    mAttackState = false;
                    mbAttackSuccess = false;
                    if (moveHori > 0)
                    {
                        SetFlipRight(true);
                    }
                    else if (moveHori < 0)
                    {
                        SetFlipRight(false);
                    }
                    BLOCK_CmdLowHigh.SetActive(false);
                    mPersonAni.Play("Stand");
                }
            }
            else if (mLastBlock == BLOCK_HorseEscape)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_STAND))
                {
                    mAttackState = false;
                    mbAttackSuccess = false;
                    if (moveHori > 0)
                    {
                        SetFlipRight(true);
                    }
                    else if (moveHori < 0)
                    {
                        SetFlipRight(false);
                    }
                    mPersonAni.Play("Horse_Stand");
                }
            }
            else if (mLastBlock == BLOCK_HorseRunSwing)
            {
                // Switching the block off first lets SetAttackBlock, which skips active blocks,
                // start it again with a new 0.3 s timer. Returning skips the final switch-off.
                if (mPersonAni.IsPlaying("Horse_Swing"))
                {
                    BLOCK_HorseRunSwing.SetActive(false);
                    SetAttackBlock(BLOCK_HorseRunSwing, mIsRight, 0.3f);
                    return;
                }
            }
            else if (mLastBlock == BLOCK_Escape)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
                {
                    mAttackState = false;
                    mbAttackSuccess = false;
                    if (moveHori > 0)
                    {
                        SetFlipRight(true);
                    }
                    else if (moveHori < 0)
                    {
                        SetFlipRight(false);
                    }
                    mPersonAni.Play("Stand");
                }
            }
            else if (mLastBlock == BLOCK_CmdLowHigh)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
                {
                    mAttackState = false;
                    mbAttackSuccess = false;
                    if (moveHori > 0)
                    {
                        SetFlipRight(true);
                    }
                    else if (moveHori < 0)
                    {
                        SetFlipRight(false);
                    }
                    mPersonAni.Play("Stand");
                }
            }
            else if (mLastBlock == BLOCK_Pum)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
                {
                    mAttackState = false;
                    mbAttackSuccess = false;
                    if (moveHori > 0)
                    {
                        SetFlipRight(true);
                    }
                    else if (moveHori < 0)
                    {
                        SetFlipRight(false);
                    }
                    mPersonAni.Play("Stand");
                }
            }
            else if (mLastBlock == BLOCK_HorseAttack)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_STAND))
                {
                    mAttackState = false;
                    mbAttackSuccess = false;
                    if (moveHori > 0)
                    {
                        SetFlipRight(true);
                    }
                    else if (moveHori < 0)
                    {
                        SetFlipRight(false);
                    }
                    if (moveHori > 0 || moveVert > 0)
                    {
                        mPersonAni.Play("Horse_Walk");
                    }
                    else
                    {
                        mPersonAni.Play("Horse_Stand");
                    }
                }
            }
            else if (mLastBlock == BLOCK_Attack1 || mLastBlock == BLOCK_Attack2 || mLastBlock == BLOCK_Attack3)
            {
                // After a hit, ATTACK1 moves to ATTACK_WAIT1 and ATTACK2 to ATTACK_WAIT2, with
                // mbAttackSuccess left true and this timer rearmed for 0.2 s; a Z press inside
                // that window continues the combo. When the timer fires again, neither wait status
                // accepts either wait, so STAND follows. "person_yupo", "person_seohwang" and
                // "person_huger" skip the waits.
                if (mbAttackSuccess)
                {
                    mAttackState = false;
                    bool bChainAttack = false;
                    if (mObjectName == "person_yupo" || mObjectName == "person_seohwang" ||
                        mObjectName == "person_huger")
                    {
                        bChainAttack = true;
                    }
                    if (!bChainAttack && SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK_WAIT1))
                    {
                        Invoke("OnEndAttackBlock", 0.2f);
                    }
                    else if (!bChainAttack && SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK_WAIT2))
                    {
                        Invoke("OnEndAttackBlock", 0.2f);
                    }
                    else if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
                    {
                        mbAttackSuccess = false;
                        if (moveHori > 0)
                        {
                            SetFlipRight(true);
                        }
                        else if (moveHori < 0)
                        {
                            SetFlipRight(false);
                        }
                        mPersonAni.Play("Stand");
                    }
                }
                else if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
                {
                    // A miss returns straight to STAND.
                    mAttackState = false;
                    mbAttackSuccess = false;
                    if (moveHori > 0)
                    {
                        SetFlipRight(true);
                    }
                    else if (moveHori < 0)
                    {
                        SetFlipRight(false);
                    }
                    mPersonAni.Play("Stand");
                }
            }

            mLastBlock.SetActive(false);
        }
    }


    /// <summary>
    /// Captive side of a throw. It switches its own throw block on for 0.5 s, so the flying body
    /// knocks down others it touches; OnAttackedTrig exempts the thrower.
    /// </summary>
    private void BeThrowed(Person person)
    {
        if (BLOCK_Throw != null)
        {
            AttackDamage _tpAD = BLOCK_Throw.GetComponent<AttackDamage>();
            SetAttackBlock(BLOCK_Throw, mIsRight, 0.5f);
        }
    }

    /// <summary>
    /// Releases the captive into the air. It clears the hold flags, schedules the thrower's
    /// stand-up in 0.4 s, starts the captive's throw block, and sends the captive flying in the
    /// held direction through OnEndCatchThrowDie1.
    /// </summary>
    private void InvokeDelayThrow()
    {
        if (mEnemyObject == null)
        {
            return;
        }
        sDebugFunc = "InvokeDelayThrow";
        mIsCatchEnemy = false;
        mAttackState = false;
        Invoke("OnEndCatchThrowForce", 0.4f);
        mEnemyObject.gameObject.SendMessage("BeThrowed", this);
        mEnemyObject.gameObject.SendMessage("OnEndCatchThrowDie1", moveHori);
    }

    /// <summary>
    /// Throws the captive if the table accepts THROW, which it does from CATCH, CATCH_WALK, NC or
    /// ATTACK3. It clears the hack visuals, turns to the held direction with the captive facing the
    /// other way, and cancels the pending release. "person_kanu" plays a throw clip chosen by the
    /// captive's name and releases 0.2 s later; everyone else plays "Throw" and releases at once.
    /// </summary>
    private void ThrowEnemy(bool bSetDir = true)
    {
        sDebugFunc = "ThrowEnemy";
        Debug.Log("던지기");
        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_THROW))
        {
            HackComplete = true;
            HackHeight = 0;
            if (nxb != null)
            {
                nxb.SetActive(false);
            }
            if (nxf != null)
            {
                nxf.SetActive(false);
            }
            if (nmb != null)
            {
                nmb.SetActive(false);
            }
            if (nmf != null)
            {
                nmf.SetActive(false);
            }
            if (Fly1 != null)
            {
                Fly1.SetActive(false);
            }
            if (Fly2 != null)
            {
                Fly2.SetActive(false);
            }

            MeshRenderer mesh2 = shadowObject.GetComponent<MeshRenderer>();
            mesh2.enabled = true;
            if (bSetDir)
            {
                if (moveHori > 0)
                {
                    SetFlipRight(true);
                    mEnemyObject.SetFlipRight(false);
                }
                else if (moveHori < 0)
                {
                    SetFlipRight(false);
                    mEnemyObject.SetFlipRight(true);
                }
            }
            mAttackState = true;
            mbAttackSuccess = false;
            // The hold timer is cancelled so it cannot release the captive mid-throw.
            CancelInvoke("OnEndCatch");

            if (mObjectName == "person_kanu")
            {
                Invoke("InvokeDelayThrow", 0.2f);
                if (mEnemyObject.mObjectName == "person_boo")
                {
                    mPersonAni.Play("Throw_boo");
                }
                else if (mEnemyObject.mObjectName == "person_s1boo")
                {
                    mPersonAni.Play("Throw_s1boo");
                }
                else if (mEnemyObject.mObjectName == "person_bow")
                {
                    mPersonAni.Play("Throw_bow");
                }
                else if (mEnemyObject.mObjectName == "person_s1bow")
                {
                    mPersonAni.Play("Throw_s1bow");
                }
                else if (mEnemyObject.mObjectName == "person_catchman")
                {
                    mPersonAni.Play("Throw_catchman");
                }
                else if (mEnemyObject.mObjectName == "person_s1catchman")
                {
                    mPersonAni.Play("Throw_s1catchman");
                }
                else if (mEnemyObject.mObjectName == "person_hahudon")
                {
                    mPersonAni.Play("Throw_hahudon");
                }
                else if (mEnemyObject.mObjectName == "person_huger")
                {
                    mPersonAni.Play("Throw_huger");
                }
                else if (mEnemyObject.mObjectName == "person_japzol")
                {
                    mPersonAni.Play("Throw_japzol");
                }
                else if (mEnemyObject.mObjectName == "person_s1japzol")
                {
                    mPersonAni.Play("Throw_s1japzol");
                }
                else if (mEnemyObject.mObjectName == "person_s2japzol")
                {
                    mPersonAni.Play("Throw_s2japzol");
                }
                else if (mEnemyObject.mObjectName == "person_joun")
                {
                    mPersonAni.Play("Throw_joun");
                }
                else if (mEnemyObject.mObjectName == "person_kanu")
                {
                    mPersonAni.Play("Throw_kanu");
                }
                else if (mEnemyObject.mObjectName == "person_horse")
                {
                    mPersonAni.Play("Throw_horse");
                }
                else if (mEnemyObject.mObjectName == "person_knife")
                {
                    mPersonAni.Play("Throw_knife");
                }
                else if (mEnemyObject.mObjectName == "person_s1knife")
                {
                    mPersonAni.Play("Throw_s1knife");
                }
                else if (mEnemyObject.mObjectName == "person_seohwang")
                {
                    mPersonAni.Play("Throw_seohwang");
                }
                else if (mEnemyObject.mObjectName == "person_yupo")
                {
                    mPersonAni.Play("Throw_yupo");
                }
                else if (mEnemyObject.mObjectName == "person_zangbi")
                {
                    mPersonAni.Play("Throw_zangbi");
                }
                else
                {
                    mPersonAni.Play("Throw");
                }
            }
            else
            {
                mPersonAni.Play("Throw");
                InvokeDelayThrow();
            }
        }
    }

    /// <summary>
    /// Switches off the escape block that a chain catch attack uses as a dummy hitbox, 0.5 s after
    /// it started.
    /// </summary>
    private void InvokeCatchAttackDummy1()
    {
        BLOCK_Escape.SetActive(false);
    }


    /// <summary>
    /// Normal attack press. A per-name throttle drops presses too close to the last accepted one:
    /// 0.5 s for yupo, seohwang and huger, 0.3 s for the boo and bow names, 0.1 s for the rest.
    /// Then, in order, it tries horse attacks, catch attacks while holding, ATTACK1, and the combo
    /// steps ATTACK2 and ATTACK3, which need a landed hit. The timestamp updates even when no
    /// branch acts.
    /// </summary>
    private void OnButton_Attack()
    {
        sDebugFunc = "OnButton_Attack";
        float time = Time.time;
        if (mObjectName == "person_yupo" || mObjectName == "person_seohwang" || mObjectName == "person_huger")
        {
            if ((time - oldAttackTime) < 0.5f)
            {
                return;
            }
        }
        else if (mObjectName == "person_boo" || mObjectName == "person_s1boo" || mObjectName == "person_bow" ||
                 mObjectName == "person_s1bow")
        {
            if ((time - oldAttackTime) < 0.3f)
            {
                return;
            }
        }
        else if ((time - oldAttackTime) < 0.1f)
        {
            return;
        }

        if (mIsRideHorse)
        {
            // A running mount does a run attack and a standing or walking mount a plain horse
            // attack, both with 0.2 s blocks.
            if (mIsHorseRun)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_RUN_ATTACK))
                {
                    mAttackState = true;
                    mbAttackSuccess = false;
                    mPersonAni.Play("Horse_RunAttack");
                    SetAttackBlock(BLOCK_HorseRunAttack, mIsRight, 0.2f);
                }
            }
            else if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_ATTACK))
            {
                mAttackState = true;
                mbAttackSuccess = false;
                mPersonAni.Play("Horse_Attack");
                SetAttackBlock(BLOCK_HorseAttack, mIsRight, 0.2f);
            }
        }
        else if (mIsCatchEnemy)
        {
            // yupo, seohwang and huger strike while holding with the escape block as a 0.5 s dummy
            // hitbox, and OnEndCatchBlock follows after 0.4 s. Their strikes do not add to
            // mCatchAttackCnt.
            if (mObjectName == "person_yupo" || mObjectName == "person_seohwang" || mObjectName == "person_huger")
            {
                //catch
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_CATCH_ATTACK))
                {
                    mAttackState = true;
                    mbAttackSuccess = false;
                    mPersonAni.Play("CatchAttack_" + sCatchName);
                    CancelInvoke("OnEndCatch");
                    Invoke("OnEndCatchBlock", 0.4f);

                    SetAttackBlockDummy(BLOCK_Escape, mIsRight, 1.0f);
                    Invoke("InvokeCatchAttackDummy1", 0.5f);
                }
            }
            else if (mObjectName == "person_kanu" || mObjectName == "person_zangbi" || mObjectName == "person_joun" ||
                     mObjectName == "person_catchman" || mObjectName == "person_s1catchman")
            {
                // The two catchman names always strike and never throw from Z, since their
                // direction is cleared first.
                if (mObjectName == "person_catchman" || mObjectName == "person_s1catchman")
                {
                    moveHori = 0;
                }
                // Without a direction the holder strikes for 5 damage; with one it deals 20 and
                // throws.
                if (moveHori == 0)
                {
                    if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_CATCH_ATTACK))
                    {
                        mAttackState = true;
                        mbAttackSuccess = false;
                        mPersonAni.Play("CatchAttack_" + sCatchName);
                        CancelInvoke("OnEndCatch");
                        if (mCatchAttackCnt < (catchAttackMax - 1))
                        {
                            Invoke("OnEndCatchBlock", 0.2f);
                        }
                        else
                        {
                            Invoke("OnEndCatchBlock", 0f);
                        }

                        if (mEnemyObject != null)
                        {
                            mEnemyObject.OnDirectAttacked(this, "CATCH_ATTACK", 5);
                        }
                        mCatchAttackCnt++;
                    }
                }
                else
                {
                    if (mEnemyObject != null)
                    {
                        mEnemyObject.OnDirectAttacked(this, "CATCH_ATTACK", 20);
                    }
                    ThrowEnemy();
                }
            }
        }
        else if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK1))
        {
            // A fresh attack from an idle or walking status. yupo, seohwang and huger get a 0.5 s
            // block; "person_hahudon" throws its sword at once as type 2 with a 0.5 s block;
            // others get a 0.2 s block.
            mAttackState = true;
            mbAttackSuccess = false;
            if (mObjectName == "person_yupo" || mObjectName == "person_seohwang" || mObjectName == "person_huger")
            {
                //do chain
                mPersonAni.Play("Attack1");
                SetAttackBlock(BLOCK_Attack1, mIsRight, 0.5f);
            }
            else if (mObjectName == "person_hahudon")
            {
                HahuSwordType = 2;
                mPersonAni.Play("Attack1");
                Invoke("InvokeHahuThrowSword", 0f);
                SetAttackBlock(BLOCK_Attack1, mIsRight, 0.5f);
            }
            else
            {
                mPersonAni.Play("Attack1");
                SetAttackBlock(BLOCK_Attack1, mIsRight, 0.2f);
            }
        }
        else if (mbAttackSuccess && SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK2))
        {
            // Combo step two needs the last block to have touched someone. Cancelling the old
            // timer keeps it from ending the new block early.
            mAttackState = true;
            mbAttackSuccess = false;
            mPersonAni.Play("Attack2");
            CancelInvoke("OnEndAttackBlock");
            SetAttackBlock(BLOCK_Attack2, mIsRight, 0.2f);
        }
        else if (mbAttackSuccess && SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK3))
        {
            // Neutral vertical input: the third hit, with an extra 10 direct damage to the last
            // touched Person.
            if (moveVert > -0.5f && moveVert < 0.5f)
            {
                //자기 캐릭터의 디폴트 어택
                mAttackState = true;
                mbAttackSuccess = false;
                CancelInvoke("OnEndAttackBlock");
                mPersonAni.Play("Attack3");
                SetAttackBlock(BLOCK_Attack3, mIsRight, 0.5f);
                if (attackedObj != null)
                {
                    attackedObj.OnDirectAttacked(this, "CATCH_ATTACK", 10);
                }
            }
            else if (attackedObj != null)
            {
                //캐릭 클릭업 다운 강제
                if (attackedObj != null)
                {
                    // Up or down with someone touched: grab and throw for 15 damage.
                    attackedObj.OnDirectAttacked(this, "CATCH_ATTACK", 15);
                }
                // Up throws forward and down throws behind, relative to the facing. moveHori is
                // set so InvokeDelayThrow sends the body that way: facing right and holding down
                // sets it to -1 and throws left.
                if (moveVert > 0)
                {
                    if (mIsRight)
                    {
                        moveHori = 1; //항상 오른쪽
                        SetFlipRight(true);
                        attackedObj.SetFlipRight(false);
                    }
                    else
                    {
                        moveHori = -1; //항상 왼쪽
                        SetFlipRight(false);
                        attackedObj.SetFlipRight(true);
                    }
                }
                else if (moveVert < 0)
                {
                    if (mIsRight)
                    {
                        moveHori = -1; //항상 왼쪽
                        SetFlipRight(false);
                        attackedObj.SetFlipRight(true);
                    }
                    else
                    {
                        moveHori = 1; //항상 오른쪽
                        SetFlipRight(true);
                        attackedObj.SetFlipRight(false);
                    }
                }

                // The grab reuses the catch setup: both meet at the midpoint, the victim is
                // hidden, and its stun end is cancelled before it is forced to CATCHED.
                mEnemyObject = attackedObj;
                sCatchName = attackedObj.mObjectName.Substring(7);
                LRForceMax = 0f;

                int target_x = (int) ((vInitPos.x + mEnemyObject.vInitPos.x)/2);
                int target_y = (int) ((vInitPos.y + mEnemyObject.vInitPos.y)/2);
                int target_z = (int) ((vInitPos.z + mEnemyObject.vInitPos.z)/2);

                vInitPos = new Vector3(target_x, target_y, target_z);
                MeshRenderer mesh2 = mEnemyObject.personObject.gameObject.GetComponent<MeshRenderer>();
                mesh2.enabled = false;
                MeshRenderer mesh2s = mEnemyObject.shadowObject.gameObject.GetComponent<MeshRenderer>();
                mesh2s.enabled = false;

                mIsCatchEnemy = true;
                mCatchAttackCnt = 0;

                mEnemyObject.CancelInvoke("OnDamageEnd");
                CancelInvoke("OnEndAttackBlock");
                mLastBlock.SetActive(false);
                mEnemyObject.OnSetCatched(PERSON_STATUS.PERSON_STATUS_CATCHED, this);

                // ATTACK3 lists THROW, so the throw starts at once with the same per-name clips as
                // ThrowEnemy.
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_THROW))
                {
                    mAttackState = true;
                    mbAttackSuccess = false;
                    CancelInvoke("OnEndCatch");
                    if (mObjectName == "person_kanu")
                    {
                        Invoke("InvokeDelayThrow", 0.2f);
                        if (mEnemyObject.mObjectName == "person_boo")
                        {
                            mPersonAni.Play("Throw_boo");
                        }
                        else if (mEnemyObject.mObjectName == "person_s1boo")
                        {
                            mPersonAni.Play("Throw_s1boo");
                        }
                        else if (mEnemyObject.mObjectName == "person_bow")
                        {
                            mPersonAni.Play("Throw_bow");
                        }
                        else if (mEnemyObject.mObjectName == "person_s1bow")
                        {
                            mPersonAni.Play("Throw_s1bow");
                        }
                        else if (mEnemyObject.mObjectName == "person_catchman")
                        {
                            mPersonAni.Play("Throw_catchman");
                        }
                        else if (mEnemyObject.mObjectName == "person_s1catchman")
                        {
                            mPersonAni.Play("Throw_s1catchman");
                        }
                        else if (mEnemyObject.mObjectName == "person_hahudon")
                        {
                            mPersonAni.Play("Throw_hahudon");
                        }
                        else if (mEnemyObject.mObjectName == "person_huger")
                        {
                            mPersonAni.Play("Throw_huger");
                        }
                        else if (mEnemyObject.mObjectName == "person_japzol")
                        {
                            mPersonAni.Play("Throw_japzol");
                        }
                        else if (mEnemyObject.mObjectName == "person_s1japzol")
                        {
                            mPersonAni.Play("Throw_s1japzol");
                        }
                        else if (mEnemyObject.mObjectName == "person_s2japzol")
                        {
                            mPersonAni.Play("Throw_s2japzol");
                        }
                        else if (mEnemyObject.mObjectName == "person_joun")
                        {
                            mPersonAni.Play("Throw_joun");
                        }
                        else if (mEnemyObject.mObjectName == "person_kanu")
                        {
                            mPersonAni.Play("Throw_kanu");
                        }
                        else if (mEnemyObject.mObjectName == "person_horse")
                        {
                            mPersonAni.Play("Throw_horse");
                        }
                        else if (mEnemyObject.mObjectName == "person_knife")
                        {
                            mPersonAni.Play("Throw_knife");
                        }
                        else if (mEnemyObject.mObjectName == "person_s1knife")
                        {
                            mPersonAni.Play("Throw_s1knife");
                        }
                        else if (mEnemyObject.mObjectName == "person_seohwang")
                        {
                            mPersonAni.Play("Throw_seohwang");
                        }
                        else if (mEnemyObject.mObjectName == "person_yupo")
                        {
                            mPersonAni.Play("Throw_yupo");
                        }
                        else if (mEnemyObject.mObjectName == "person_zangbi")
                        {
                            mPersonAni.Play("Throw_zangbi");
                        }
                        else
                        {
                            mPersonAni.Play("Throw");
                        }
                    }
                    else
                    {
                        mPersonAni.Play("Throw");
                        InvokeDelayThrow();
                    }
                }
            }
        }

        oldAttackTime = time;
    }

    /// <summary>
    /// Closes the swing window and gives the run its push, {forward, 16, 16}. When that slide is
    /// spent, FixedUpdate drops the run to HORSE_WALK.
    /// </summary>
    private void InvokeHorseRunDelay()
    {
        HorseDbClickAvailable = false;
        AddForce(new float[] {mIsRight ? 1 : -1, 16f, 16f});
    }

    /// <summary>
    /// Delayed X press. Riding with a direction, the first press starts a run and a second within
    /// 0.2 s turns it into a swing, which replaces the run push with a smaller one. While holding
    /// it throws. Otherwise it jumps toward the held direction, 300 high for the seven names listed
    /// and 400 for others, and "person_hahudon" never jumps.
    /// </summary>
    private void OnButton_Jump()
    {
        sDebugFunc = "OnButton_Jump";
        if (mIsRideHorse && moveHori != 0)
        {
            if (mIsHorseRun)
            {
                if (HorseDbClickAvailable)
                {
                    HorseDbClickAvailable = false;
                    if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_RUN_SWING))
                    {
                        mAttackState = true;
                        mbAttackSuccess = false;
                        mPersonAni.Play("Horse_Swing");
                        CancelInvoke("InvokeHorseRunDelay");
                        AddForce(new float[] {mIsRight ? 1 : -1, 8f, 4f});
                        SetAttackBlock(BLOCK_HorseRunSwing, mIsRight, 0.3f);
                    }
                }
            }
            else if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_RUN))
            {
                Invoke("InvokeHorseRunDelay", 0.2f);
                mPersonAni.Play("Horse_Run");
                HorseDbClickAvailable = true;
                mIsHorseRun = true;
            }
        }
        else if (mIsCatchEnemy)
        {
            mEnemyObject.vInitPos = new Vector3(vInitPos.x, vInitPos.y, vInitPos.z);
            ThrowEnemy();
        }
        else if (mObjectName != "person_hahudon")
        {
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_JUMP))
            {
                mIsDie1 = 0;
                mPersonAni.Play("Jump");
                if (mObjectName == "person_knife" || mObjectName == "person_s1knife" ||
                    mObjectName == "person_japzol" || mObjectName == "person_s1japzol"
                    || mObjectName == "person_s2japzol" || mObjectName == "person_catchman"
                    || mObjectName == "person_s1catchman")
                {
                    Jump(300, moveHori);
                }
                else
                {
                    Jump(400, moveHori);
                }
            }
        }
    }

    /// <summary>
    /// Logs the history newest first, keys only.
    /// </summary>
    private void CmdDebug()
    {
        int _cnt = mArrCommand.Count;
        string res = string.Empty;

        for (int i = 0; i < mArrCommand.Count; i++)
        {
            var _obj = mArrCommand[mArrCommand.Count - i - 1];
            object[] _objArr = (object[]) _obj;
            res += (String) _objArr[0] + " ";
        }
        Debug.Log(res);
    }

    /// <summary>
    /// One hack strike while holding. A held direction picks variant 1 for left or 2 for right, and
    /// with none the last variant stays. It plays "Nc_" + name + variant on the body and on each
    /// effect layer whose library has the matching clip, gains 4 MP capped at 100, adds 50 money
    /// for main players, and cancels the pending release until the clip completes.
    /// </summary>
    private void GoHack()
    {
        sDebugFunc = "GoHack";
        IsHackContinue = false;
        HackComplete = false;
        mAttackState = true;
        mbAttackSuccess = false;

        if (moveHori < 0)
        {
            HackNum = 1;
        }
        else if (moveHori > 0)
        {
            HackNum = 2;
        }

        HackHeight = 0;
        if (mObjectName == "person_zangbi" && HackNum == 1)
        {
            HackHeight = 0;
        }
        else if (mObjectName == "person_horse" && HackNum == 2)
        {
            HackHeight = 0;
        }
        else if (mObjectName == "person_hahudon")
        {
            HackHeight = -5;
            if (swordObject != null)
            {
                MeshRenderer meshSword = swordObject.GetComponent<MeshRenderer>();
                meshSword.enabled = false;
            }
        }

        int HackTurn = HackNum;
        mPersonAni.Stop();
        mPersonAni.Play("Nc_" + sCatchName + HackTurn);

        // Example: 96 MP becomes 100, and 97 becomes 100 too. The cap is 100 whatever mMaxMP is.
        if (mNowMP <= 96)
        {
            mNowMP += 4;
        }
        else
        {
            mNowMP = 100;
        }
        if (mGameController != null)
        {
            mGameController.mUiController.SetMpp(Is1P, mMaxMP, mNowMP);
        }

        if (IsMainPlayer)
        {
            SaveLoad.game.gameMoney += 50;
        }

        MeshRenderer mesh2 = shadowObject.GetComponent<MeshRenderer>();
        mesh2.enabled = false;
        if (nxb != null)
        {
            string ani_nxb = "Nxb_" + sCatchName + HackTurn;
            tk2dSpriteAnimator tp2 = nxb.GetComponent<tk2dSpriteAnimator>();
            tp2.Sprite.FlipX = mPersonAni.Sprite.FlipX;
            // A layer is shown only when its library has the clip; layers without it stay hidden.
            int nxb_idx = tp2.Library.GetClipIdByName(ani_nxb);
            if (nxb_idx >= 0)
            {
                nxb.SetActive(true);
                tp2.Stop();
                tp2.Play(ani_nxb);
            }
        }
        if (nxf != null)
        {
            string ani_nxf = "Nxf_" + sCatchName + HackTurn;
            tk2dSpriteAnimator tp2 = nxf.GetComponent<tk2dSpriteAnimator>();
            tp2.Sprite.FlipX = mPersonAni.Sprite.FlipX;
            int nxb_idx = tp2.Library.GetClipIdByName(ani_nxf);
            if (nxb_idx >= 0)
            {
                nxf.SetActive(true);
                tp2.Stop();
                tp2.Play(ani_nxf);
            }
        }
        if (nmb != null)
        {
            string ani_nmb = "Nmb_" + sCatchName + HackTurn;
            tk2dSpriteAnimator tp2 = nmb.GetComponent<tk2dSpriteAnimator>();
            tp2.Sprite.FlipX = mPersonAni.Sprite.FlipX;
            int nxb_idx = tp2.Library.GetClipIdByName(ani_nmb);
            if (nxb_idx >= 0)
            {
                nmb.SetActive(true);
                tp2.Stop();
                tp2.Play(ani_nmb);
            }
        }
        if (nmf != null)
        {
            string ani_nmf = "Nmf_" + sCatchName + HackTurn;
            tk2dSpriteAnimator tp2 = nmf.GetComponent<tk2dSpriteAnimator>();
            tp2.Sprite.FlipX = mPersonAni.Sprite.FlipX;
            int nmf_idx = tp2.Library.GetClipIdByName(ani_nmf);
            if (nmf_idx >= 0)
            {
                nmf.SetActive(true);
                tp2.Stop();
                tp2.Play("Nmf_" + sCatchName + HackTurn);
            }
        }
        if (Fly1 != null)
        {
            tk2dSpriteAnimator tp2 = Fly1.GetComponent<tk2dSpriteAnimator>();
            tp2.Sprite.FlipX = mPersonAni.Sprite.FlipX;
            Fly1.SetActive(true);
        }
        if (Fly2 != null)
        {
            tk2dSpriteAnimator tp2 = Fly2.GetComponent<tk2dSpriteAnimator>();
            tp2.Sprite.FlipX = mPersonAni.Sprite.FlipX;
            Fly2.SetActive(true);
        }

        // The captive loses 3 HP per hack only while it has at least 23, so hacks alone stop at
        // 20: 23 drops to 20, while 22 gets a 0-damage call that only refreshes the UI.
        if (mIsCatchEnemy)
        {
            if (mEnemyObject.mNowHP >= 23)
            {
                mEnemyObject.OnDirectAttacked(this, "CATCH_NC", 3);
            }
            else
            {
                mEnemyObject.OnDirectAttacked(this, "CATCH_NC", 0);
            }
        }
        CancelInvoke("OnEndCatch");
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so exactly one of the three hit sounds
    /// plays.
    /// </summary>
    private void SoundHit()
    {
        int _rnd = Random.Range(1, 4);

        if (_rnd == 1)
        {
            audioHIT1.Play();
        }
        else if (_rnd == 2)
        {
            audioHIT2.Play();
        }
        else if (_rnd == 3)
        {
            audioHIT3.Play();
        }
    }


    /// <summary>
    /// Frame events tagged "HACK" or "PUM" in the clips play one of three matching sounds.
    /// </summary>
    void AnimationEventHandler(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
    {
        string _tpEventInfo = clip.GetFrame(frameNum).eventInfo;
        if (_tpEventInfo == "HACK")
        {
            int _rnd = Random.Range(1, 4);

            if (_rnd == 1)
            {
                audioDk1.Play();
            }
            else if (_rnd == 2)
            {
                audioDk2.Play();
            }
            else if (_rnd == 3)
            {
                audioDk3.Play();
            }
        }
        else if (_tpEventInfo == "PUM")
        {
            int _rnd = Random.Range(1, 4);

            if (_rnd == 1)
            {
                audioPUM1.Play();
            }
            else if (_rnd == 2)
            {
                audioPUM2.Play();
            }
            else if (_rnd == 3)
            {
                audioPUM3.Play();
            }
        }
    }

    /// <summary>
    /// Runs when any body clip ends, but only clip names starting with "Nc" matter, which covers
    /// the hack clips and the SOS strike clips. It marks the hack finished, schedules the release
    /// in 2 s, and starts a queued hack if C was pressed during the clip.
    /// </summary>
    void Animation_CompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        string aniName = clip.name;
        if (aniName.Substring(0, 2) == "Nc")
        {
            HackComplete = true;
            // Two seconds after the clip the release timer fires; OnEndCatch in NC returns to
            // CATCH and waits one more second.
            Invoke("OnEndCatch", 2.0f);
            if (IsHackContinue)
            {
                IsHackContinue = false;
                GoHack();
            }
        }
    }


    /// <summary>
    /// C press. While holding it hacks, or queues one hack if a clip is still running. Otherwise it
    /// checks the newest five to seven history entries for the SOS command, then acts only for the
    /// five names tested below: SOS or dash for "person_yupo", an MP-costing Pum for the others.
    /// </summary>
    void OnButton_Pum()
    {
        sDebugFunc = "OnButton_Pum";

        #region Check LR SOS

        bool bIsSOScmd = false;

        #region 사용처리 수정

        if (mIsCatchEnemy)
        {
            if (HackComplete)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_NC))
                {
                    GoHack();
                }
            }
            else
            {
                // A C press during a running hack queues one follow-up instead of interrupting it.
                IsHackContinue = true;
            }

            return;
        }

        #endregion

        // Newest-first patterns, each spanning under 1 s: C Z (L|R) Z Z; C Z (L|R) (U|D) Z Z; and
        // C Z V H V Z Z with both verticals equal. Example: Z at 0.0, Z at 0.1, R at 0.3, Z at 0.5
        // and C at 0.6 read C Z R Z Z over 0.6 s and match.
        if (mArrCommand.Count >= 5)
        {
            int _cnt = mArrCommand.Count;
            if (_cnt > 7)
                _cnt = 7;

            string[] arrCmd = new string[7];
            float[] TimeG = new float[7];

            for (int i = 0; i < _cnt; i++)
            {
                var _obj = mArrCommand[mArrCommand.Count - i - 1];
                object[] _objArr = (object[]) _obj;
                arrCmd[i] = (string) _objArr[0];
                TimeG[i] = (float) _objArr[1];
            }

            if (_cnt >= 5)
            {
                if (arrCmd[0] == "C" && arrCmd[1] == "Z")
                {
                    if (arrCmd[2] == "L" || arrCmd[2] == "R")
                    {
                        if (arrCmd[3] == "Z" && arrCmd[4] == "Z")
                        {
                            if ((TimeG[0] - TimeG[4]) < 1f)
                            {
                                bIsSOScmd = true;
                                mArrCommand.Clear();
                            }
                        }
                    }
                }
            }
            if (_cnt >= 6 && !bIsSOScmd)
            {
                if (arrCmd[0] == "C" && arrCmd[1] == "Z")
                {
                    if (arrCmd[2] == "L" || arrCmd[2] == "R")
                    {
                        if (arrCmd[3] == "D" || arrCmd[3] == "U")
                        {
                            if (arrCmd[4] == "Z" && arrCmd[5] == "Z")
                            {
                                if ((TimeG[0] - TimeG[5]) < 1f)
                                {
                                    bIsSOScmd = true;
                                    mArrCommand.Clear();
                                }
                            }
                        }
                    }
                }
            }
            if (_cnt == 7 && !bIsSOScmd)
            {
                if (arrCmd[0] == "C" && arrCmd[1] == "Z" && (arrCmd[2] == "D" || arrCmd[2] == "U") &&
                    (arrCmd[3] == "L" || arrCmd[3] == "R") && (arrCmd[4] == "D" || arrCmd[4] == "U") &&
                    arrCmd[5] == "Z" && arrCmd[6] == "Z")
                {
                    if ((TimeG[0] - TimeG[6]) < 1f && arrCmd[2] == arrCmd[4])
                    {
                        bIsSOScmd = true;
                        mArrCommand.Clear();
                    }
                }
            }
        }
        #endregion

        // Only these five characters go any further with Pum: person_huger throws its chain.
        // Everyone else has already recorded the keys and just returns.
        if (mObjectName != "person_yupo" && mObjectName != "person_kanu"
            && mObjectName != "person_joun" && mObjectName != "person_zangbi"
            && mObjectName != "person_huger")
        {
            return;
        }

        if (bIsSOScmd)
        {
            bIsSOScmd = false;
            
            // Only "person_yupo" can turn the command into an SOS, and only if ATTACK_AKUMA is
            // accepted. Others lose the command, since the history was already cleared.
            if (mObjectName == "person_yupo" && SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK_AKUMA))
            {
                bIsSOScmd = true;
            }
        }
        if (bIsSOScmd)
        {
            //성옥
            Debug.Log("bNowForce:" + bNowForce + "   bNowWarping:" + bNowWarping + "   mAttackState:" + mAttackState);

            // SOS lunge. The SOS clip plays, InvokeWarpWait starts the push after 0.5 s, and
            // InvokeWarp ends it 1.5 s later. A catch during the lunge sees bIsSOS, set by OnTrig,
            // and runs the SOS chain. Nothing happens while a warp is already running.
            if (!bNowWarping)
            {
                mPersonAni.Play("Stand");
                mPersonAni.Play("SOS");
                CancelInvoke("InvokeWarp");
                CancelInvoke("InvokeWarpWait");
                bNowForce = false;

                Invoke("InvokeWarpWait", 0.5f);

                CancelInvoke("OnEndAttackBlock");
                if (mLastBlock != null)
                {
                    mLastBlock.SetActive(false);
                    mLastBlock = null;
                }
                bNowWarping = true;
                mAttackState = true;
            }
            else
            {
                Debug.Log("now PUM");
            }
        }
        else if (mObjectName == "person_yupo")
        {
            // Dash for "person_yupo": like the SOS lunge, but the push starts at once and
            // InvokeWarp ends it after 1.5 s.
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK_DASH))
            {
                //순간이동
                if (!bNowWarping)
                {
                    Debug.Log("순간이동");
                    mPersonAni.Play("Stand");
                    mPersonAni.Play("Pum");
                    CancelInvoke("InvokeWarp");
                    CancelInvoke("InvokeWarpWait");
                    bNowForce = false;
                    Invoke("InvokeWarp", 1.5f);
                    AddForce(new float[] {mIsRight ? 1 : -1, 20f, 16f});

                    CancelInvoke("OnEndAttackBlock");
                    if (mLastBlock != null)
                    {
                        mLastBlock.SetActive(false);
                        mLastBlock = null;
                    }
                    bNowWarping = true;
                    mAttackState = true;
                }
                else
                {
                    Debug.Log("now PUM");
                }
            }
        }
        else
        {
            // Pum for the others costs 10 MP. The status is changed first, so with less than 10 it
            // is put back to the previous one directly: 9 MP cancels, and 10 MP leaves 0.
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK_PUM))
            {
                if (mNowMP < 10)
                {
                    mPersonStatus = mOldPersonStatus;
                    return;
                }
                mNowMP -= 10;
                if (mGameController != null)
                {
                    mGameController.mUiController.SetMpp(Is1P, mMaxMP, mNowMP);
                }

                mAttackState = true;
                Debug.Log("Pum");
                mbAttackSuccess = false;
                mPersonAni.Play("Pum");
                // Recoil away from the facing: {back, 5.6, 48}.
                AddForce(new float[] {mIsRight ? -1 : 1, 5.6f, 48f});

                // kanu/zangbi/joun and others place the Pum block at once, while "person_huger"
                // waits 0.4 s for its chain item.
                if (mObjectName == "person_kanu" || mObjectName == "person_zangbi" || mObjectName == "person_joun")
                {
                    InvokePumDelay();
                }
                else if (mObjectName == "person_huger")
                {
                    Invoke("InvokeHugerItemChain", 0.4f);
                }
                else
                {
                    InvokePumDelay();
                }
            }
        }
    }

    /// <summary>
    /// Lunge of the SOS move: {forward, 20, 16}, then the end after 1.5 s.
    /// </summary>
    private void InvokeWarpWait()
    {
        AddForce(new float[] {mIsRight ? 1 : -1, 20f, 16f});
        Invoke("InvokeWarp", 1.5f);
        Debug.Log("now PUM 출발");
    }

    /// <summary>
    /// Ends a dash or SOS lunge. STAND is requested without force, so it applies from ATTACK_DASH
    /// or ATTACK_AKUMA and from other statuses only where the table lists STAND. The warp flags
    /// clear either way, and if the warp clip still plays, Walk or Stand is chosen from the held
    /// direction.
    /// </summary>
    private void InvokeWarp()
    {
        SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND, false);
        mAttackState = false;
        bNowForce = false;
        bNowWarping = false;
        if (mPersonAni.IsPlaying("SOS") || mPersonAni.IsPlaying("Pum"))
        {
            if (moveHori != 0 || moveVert != 0)
            {
                if (moveHori > 0)
                {
                    SetFlipRight(true);
                }
                else if (moveHori < 0)
                {
                    SetFlipRight(false);
                }
                mPersonAni.Play("Walk");
            }
            else
            {
                moveHori = 0;
                moveVert = 0;
                mPersonAni.Play("Stand");
            }
        }
    }

    /// <summary>
    /// Places the Pum block in front, for 0.7 s for "person_huger" and 0.5 s otherwise. When a milk
    /// effect exists it is mirrored to the facing and shown for 0.1 s.
    /// </summary>
    void InvokePumDelay()
    {
        sDebugFunc = "InvokePumDelay";
        if (mObjectName == "person_huger")
        {
            SetAttackBlock(BLOCK_Pum, mIsRight, 0.7f);
        }
        else
        {
            SetAttackBlock(BLOCK_Pum, mIsRight, 0.5f);
        }

        if (BLOCK_Milk != null)
        {
            float x = BLOCK_Milk.transform.localPosition.x;
            tk2dSprite lt = BLOCK_Milk.GetComponent<tk2dSprite>();

            if (mIsRight)
            {
                BLOCK_Milk.transform.localPosition = new Vector3(Mathf.Abs(x), BLOCK_Milk.transform.localPosition.y,
                    BLOCK_Milk.transform.localPosition.z);
                lt.FlipX = false;
            }
            else
            {
                BLOCK_Milk.transform.localPosition = new Vector3(-1 * Mathf.Abs(x),
                    BLOCK_Milk.transform.localPosition.y, BLOCK_Milk.transform.localPosition.z);
                lt.FlipX = true;
            }
            BLOCK_Milk.SetActive(true);
            Invoke("InvokePumHide", 0.1f);
        }
    }

    private void InvokePumHide()
    {
        if (BLOCK_Milk != null)
        {
            BLOCK_Milk.SetActive(false);
        }
    }

    /// <summary>
    /// Second phase of the low attack. The dummy first block goes off and the tracked CmdLow2 block
    /// runs for 0.4 s; "person_yupo" lunges again.
    /// </summary>
    private void InvokeLowAttack1()
    {
        if (mObjectName == "person_yupo")
        {
            AddForce(new float[] {mIsRight ? 1 : -1, 7f, 7f});
        }
        BLOCK_CmdLow.SetActive(false);
        SetAttackBlock(BLOCK_CmdLow2, mIsRight, 0.4f);
    }

    /// <summary>
    /// Second phase of the low-high attack. The dummy goes off and the tracked CmdLowHigh2 block
    /// runs, for 1.0 s for "person_knife" and 0.6 s otherwise; "person_huger" lunges forward.
    /// </summary>
    private void InvokeLowHighAttack1()
    {
        if (mObjectName == "person_huger")
        {
            AddForce(new float[] {mIsRight ? 1 : -1, 7f, 21f});
        }
        BLOCK_CmdLow.SetActive(false);
        if (mObjectName == "person_knife")
        {
            SetAttackBlock(BLOCK_CmdLowHigh2, mIsRight, 1.0f);
        }
        else
        {
            SetAttackBlock(BLOCK_CmdLowHigh2, mIsRight, 0.6f);
        }
    }

    /// <summary>
    /// Low attack in two phases: a dummy CmdLow block at once, then the tracked CmdLow2 block from
    /// InvokeLowAttack1 after 0.2 s. Most names lunge forward, while the two bow names fire an item
    /// at 0.2 s and recoil backward.
    /// </summary>
    void OnButton_CmdLowAttack()
    {
        sDebugFunc = "OnButton_CmdLowAttack";
        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK_LOW))
        {
            mAttackState = true;
            mbAttackSuccess = false;
            mPersonAni.Play("LowAttack");
            SetAttackBlockDummy(BLOCK_CmdLow, mIsRight, 0.2f);
            Invoke("InvokeLowAttack1", 0.2f);

            if (mObjectName == "person_zangbi")
            {
                AddForce(new float[] {mIsRight ? 1 : -1, 8f, 14f});
            }
            else if (mObjectName == "person_bow")
            {
                Invoke("InvokeBowItemShot", 0.2f);
                AddForce(new float[] {mIsRight ? -1 : 1, 5.6f, 48f});
            }
            else if (mObjectName == "person_s1bow")
            {
                Invoke("InvokeBowItemShot", 0.2f);
                AddForce(new float[] {mIsRight ? -1 : 1, 5.6f, 48f});
            }
            else if (mObjectName == "person_horse")
            {
                AddForce(new float[] {mIsRight ? 1 : -1, 7f, 7f});
            }
            else if (mObjectName == "person_yupo")
            {
                AddForce(new float[] {mIsRight ? 1 : -1, 7f, 20f});
            }
            else
            {
                AddForce(new float[] {mIsRight ? 1 : -1, 7f, 20f});
            }
        }
    }

    /// <summary>
    /// Spawns the item prefab at this Person's position, turns its sprite with this Person's facing
    /// and sets this Person as its owner. The prefab must contain a "SeohwangSword" child; without
    /// an ItemObject nothing happens.
    /// </summary>
    private void InvokeSeohwangItemThrow()
    {
        if (ItemObject != null)
        {
            GameObject obj1 =
                (GameObject) Instantiate(ItemObject, gameObject.transform.position, Quaternion.identity);
            SeohwangSword _tpSeohwangSword = obj1.transform.FindChild("SeohwangSword").GetComponent<SeohwangSword>();
            tk2dSprite _tpSprite = obj1.transform.FindChild("SeohwangSword").GetComponent<tk2dSprite>();
            _tpSprite.FlipX = !mIsRight;
            _tpSeohwangSword.mOwnPerson = this;
        }
    }

    private void InvokeBooItemThrow()
    {
        if (ItemObject != null)
        {
            GameObject obj1 =
                (GameObject) Instantiate(ItemObject, gameObject.transform.position, Quaternion.identity);
            BooBombController _tpBooBomb = obj1.transform.FindChild("BooBomb").GetComponent<BooBombController>();
            tk2dSprite _tpSprite = obj1.transform.FindChild("BooBomb").GetComponent<tk2dSprite>();
            _tpSprite.FlipX = !mIsRight;
            _tpBooBomb.mOwnPerson = this;
        }
    }

    /// <summary>
    /// Recoil after the bomb throw: {back, 8, 48}.
    /// </summary>
    private void InvokeBooItemThrow2()
    {
        AddForce(new float[] {mIsRight ? -1 : 1, 8f, 48f});
    }

    private void InvokeBowItemShot()
    {
        if (ItemObject != null)
        {
            GameObject obj1 =
                (GameObject) Instantiate(ItemObject, gameObject.transform.position, Quaternion.identity);
            BowArrowController _tpBowArrowController =
                obj1.transform.FindChild("BowArrow").GetComponent<BowArrowController>();
            tk2dSprite _tpSprite = obj1.transform.FindChild("BowArrow").GetComponent<tk2dSprite>();
            _tpSprite.FlipX = !mIsRight;
            _tpBowArrowController.mOwnPerson = this;
        }
    }

    /// <summary>
    /// Chain for "person_huger": starts the Pum block and spawns the item prefab, both only when
    /// ItemObject is set.
    /// </summary>
    private void InvokeHugerItemChain()
    {
        if (ItemObject != null)
        {
            InvokePumDelay();
            GameObject obj1 =
                (GameObject) Instantiate(ItemObject, gameObject.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Throws the sword item with the current HahuSwordType and hides the held sword, showing it
    /// again after 1.2 s for type 1 or 0.2 s for type 2.
    /// </summary>
    private void InvokeHahuThrowSword()
    {
        if (ItemObject != null)
        {
            GameObject obj1 =
                (GameObject) Instantiate(ItemObject, gameObject.transform.position, Quaternion.identity);
            HahuThrowSword _tpHahuThrowSword =
                obj1.transform.FindChild("HahuSword").GetComponent<HahuThrowSword>();
            _tpHahuThrowSword.mOwnPerson = this;

            tk2dSprite _tpSprite = obj1.transform.FindChild("HahuSword").GetComponent<tk2dSprite>();
            _tpSprite.FlipX = !mIsRight;

            _tpHahuThrowSword.mType = HahuSwordType;
            if (swordObject != null)
            {
                MeshRenderer mesh2 = swordObject.GetComponent<MeshRenderer>();
                mesh2.enabled = false;
            }

            if (_tpHahuThrowSword.mType == 1)
            {
                Invoke("HahuSwordShow", 1.2f);
            }
            else if (_tpHahuThrowSword.mType == 2)
            {
                Invoke("HahuSwordShow", 0.2f);
            }
        }
    }

    private void HahuSwordShow()
    {
        if (swordObject != null)
        {
            MeshRenderer mesh2 = swordObject.GetComponent<MeshRenderer>();
            mesh2.enabled = true;
        }
    }

    /// <summary>
    /// Low-high command. A holder first lets go, and the captive is placed 250 units ahead. Then,
    /// if ATTACK_LOWHIGH is accepted, each name gets its own timing: a dummy block, then the
    /// tracked CmdLowHigh2 block from InvokeLowHighAttack1, plus lunges, recoils or items. Example
    /// for "person_boo": item at 0.1 s, recoil at 0.6 s, tracked block at 1.2 s.
    /// </summary>
    void OnButton_CmdLowHighAttack()
    {
        sDebugFunc = "OnButton_CmdLowHighAttack";
        if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_CATCH || mPersonStatus == PERSON_STATUS.PERSON_STATUS_CATCH_WALK)
        {
            OnEndCatch();
            if (mEnemyObject != null)
            {
                if (mIsRight)
                {
                    mEnemyObject.vInitPos = new Vector3(vInitPos.x + 250, vInitPos.y, vInitPos.z);
                }
                else
                {
                    mEnemyObject.vInitPos = new Vector3(vInitPos.x - 250, vInitPos.y, vInitPos.z);
                }
            }
        }

        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK_LOWHIGH))
        {
            mAttackState = true;
            mbAttackSuccess = false;
            mPersonAni.Play("LowHighAttack");
            if (mObjectName == "person_yupo")
            {
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 0.4f);
                Invoke("InvokeLowHighAttack1", 0.4f);
                AddForce(new float[] {mIsRight ? 1 : -1, 8f, 10f});
            }
            else if (mObjectName == "person_seohwang")
            {
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 1.2f);
                Invoke("InvokeLowHighAttack1", 1.2f);
                AddForce(new float[] {mIsRight ? -1 : 1, 8f, 48f});
                Invoke("InvokeSeohwangItemThrow", 1.2f);
            }
            else if (mObjectName == "person_huger")
            {
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 0.6f);
                Invoke("InvokeLowHighAttack1", 0.6f);
                AddForce(new float[] {mIsRight ? -1 : 1, 8f, 48f});
            }
            else if (mObjectName == "person_boo")
            {
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 0.4f);
                Invoke("InvokeLowHighAttack1", 1.2f);
                Invoke("InvokeBooItemThrow", 0.1f);
                Invoke("InvokeBooItemThrow2", 0.6f);
            }
            else if (mObjectName == "person_s1boo")
            {
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 0.4f);
                Invoke("InvokeLowHighAttack1", 1.2f);
                Invoke("InvokeBooItemThrow", 0.1f);
                Invoke("InvokeBooItemThrow2", 0.6f);
            }
            else if (mObjectName == "person_bow")
            {
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 0.4f);
                Invoke("InvokeLowHighAttack1", 0.4f);
                Invoke("InvokeBowItemShot", 0.1f);
                Invoke("InvokeBowItemShot", 0.2f);
                AddForce(new float[] {mIsRight ? -1 : 1, 4f, 48f});
            }
            else if (mObjectName == "person_s1bow")
            {
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 0.4f);
                Invoke("InvokeLowHighAttack1", 0.4f);
                Invoke("InvokeBowItemShot", 0.1f);
                Invoke("InvokeBowItemShot", 0.2f);
                Invoke("InvokeBowItemShot", 0.3f);
                Invoke("InvokeBowItemShot", 0.4f);
                AddForce(new float[] {mIsRight ? -1 : 1, 4f, 48f});
            }
            else if (mObjectName == "person_hahudon")
            {
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 0.4f);
                Invoke("InvokeLowHighAttack1", 0.2f);
                HahuSwordType = 1;
                Invoke("InvokeHahuThrowSword", 0.2f);
            }
            else if (mObjectName == "person_knife")
            {
                // The two knife names jump forward with force 400 and use a 0.1 s dummy. Landing
                // keeps ATTACK_LOWHIGH only for "person_s1knife".
                Jump(400, mIsRight ? 1 : -1);
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 0.1f);
                Invoke("InvokeLowHighAttack1", 0.1f);
            }
            else if (mObjectName == "person_s1knife")
            {
                Jump(400, mIsRight ? 1 : -1);
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 0.1f);
                Invoke("InvokeLowHighAttack1", 0.1f);
            }
            else
            {
                SetAttackBlockDummy(BLOCK_CmdLowHigh, mIsRight, 0.2f);
                Invoke("InvokeLowHighAttack1", 0.2f);
                AddForce(new float[] {mIsRight ? 1 : -1, 8f, 24f});
            }
        }
    }

    /// <summary>
    /// Escape needs more than 5 HP and costs main players 5: 6 HP leaves 1, while 5 HP only
    /// refreshes the bar. Mounted, it is a horse escape with a 0.5 s block. kanu/zangbi/joun do a
    /// 0.7 s escape and, except "person_zangbi", jump with force 400 toward the held direction.
    /// Other names do nothing here.
    /// </summary>
    void OnButton_Escape()
    {
        sDebugFunc = "OnButton_Escape";

        if (mNowHP <= 5)
        {
            if (IsMainPlayer)
            {
                if (mGameController != null)
                {
                    mGameController.mUiController.SetHpp(Is1P, true, mMaxHP, mNowHP);
                }
            }
            return;
        }

        if (mIsRideHorse)
        {
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_ESCAPE))
            {
                //HorseEscape!
                if (IsMainPlayer)
                {
                    mNowHP -= 5;
                    if (mGameController != null)
                    {
                        mGameController.mUiController.SetHpp(Is1P, true, mMaxHP, mNowHP);
                    }
                }
                mAttackState = true;
                mbAttackSuccess = false;
                mPersonAni.Play("Horse_Escape");
                SetAttackBlock(BLOCK_HorseEscape, mIsRight, 0.5f);
            }
        }
        else if (mObjectName == "person_kanu" || mObjectName == "person_zangbi" || mObjectName == "person_joun")
        {
            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_ATTACK_ESCAPE) && mJumpState == 0)
            {
                if (IsMainPlayer)
                {
                    mNowHP -= 5;
                    if (mGameController != null)
                    {
                        mGameController.mUiController.SetHpp(Is1P, true, mMaxHP, mNowHP);
                    }
                }
                mAttackState = true;
                mbAttackSuccess = false;
                mPersonAni.Play("Escape");
                if (mObjectName == "person_kanu")
                {
                    SetAttackBlock(BLOCK_Escape, mIsRight, 0.7f);
                }
                else
                {
                    SetAttackBlock(BLOCK_Escape, mIsRight, 0.7f);
                }
                if (mObjectName != "person_zangbi")
                {
                    Jump(400, moveHori);
                }
            }
        }
    }

    /// <summary>
    /// Starts a jump from the current sprite height; FixedUpdate integrates it and handles the
    /// landing.
    /// </summary>
    public void Jump(float jumpForceInit, int LR)
    {
        mJumpState = 1;
        jumpHeightNow = personObject.transform.localPosition.y;
        jumpHeightForce = jumpForceInit;
        jumpLR = LR;
    }

    /// <summary>
    /// Starts a slide from {direction, per-step speed, decay per second}. While a slide in the same
    /// direction is running, both values add up, so pushes stack; any other case replaces them.
    /// Example: {1, 8, 80} during {1, 4, 80} leaves the rest of 4 plus 8, with a decay of 160.
    /// </summary>
    public void AddForce(float[] force)
    {
        //left:-1
        int lr = (int) force[0];
        if (bNowForce && lr == forceLR)
        {
            LRForceMax += force[1];
            LRForceDec += force[2];
        }
        else
        {
            LRForceMax = force[1];
            LRForceDec = force[2];
        }
        forceLR = lr;
        bNowForce = true;
    }

    /// <summary>
    /// Walk steps called from FixedUpdate, where Time.deltaTime is the fixed step. At 0.02 s a
    /// right step moves 420 * 0.02 = 8.4 units and a depth step 140 * 0.02 = 2.8 units, both times
    /// mWalkSpeedX.
    /// </summary>
    void UpMoveUpdate()
    {
        vInitPos += new Vector3(0, 0, moveValHL*Time.deltaTime)*mWalkSpeedX;
    }

    void DownMoveUpdate()
    {
        vInitPos += new Vector3(0, 0, -moveValHL*Time.deltaTime)*mWalkSpeedX;
    }

    void RightMoveUpdate()
    {
        vInitPos += new Vector3(moveValLR*Time.deltaTime, 0, 0)*mWalkSpeedX;
    }

    void LeftMoveUpdate()
    {
        vInitPos += new Vector3(-moveValLR*Time.deltaTime, 0, 0)*mWalkSpeedX;
    }

    /// <summary>
    /// Base height changes while Death2 plays: "person_kanu" drops to -10, and "person_hahudon"
    /// rests at 0 instead of its usual 10 with its bob left out.
    /// </summary>
    private void AniHeightProc()
    {
        if (mObjectName == "person_kanu")
        {
            if (mPersonAni.IsPlaying("Death2"))
            {
                mBaseYPos = -10;
            }
            else
            {
                mBaseYPos = 0;
            }
        }
        else if (mObjectName == "person_hahudon")
        {
            if (mPersonAni.IsPlaying("Death2"))
            {
                mBaseYPos = 0;
                nowAniDeath2 = true;
            }
            else
            {
                mBaseYPos = 10;
                nowAniDeath2 = false;
            }
        }
    }

    //AI부분 처리 수정
    Person AI_searchNear(bool bIsMain)
    {
        // Target for the AI. For a main player it is the nearest living other Person in the
        // controller's list. For others it is the nearer living one of the two player slots, and a
        // tie picks the second. Distances are taken between vInitPos values.
        float minDist = 10000000;
        ArrayList arrPlayer = null;
        if (mGameController != null)
        {
            arrPlayer = mGameController.getArrList();
        }

        Person ret = this;
        Person target = null;

        if (bIsMain)
        {
            for (int i = 0; i < arrPlayer.Count; i++)
            {
                GameObject _tpPlayer = (GameObject) arrPlayer[i];
                Person _otherPerson = _tpPlayer.GetComponent<Person>();
                if (ret == _otherPerson)
                {
                    continue;
                }
                if (_otherPerson.nDeath > 0)
                {
                    continue;
                }
                float distPlayer = Vector3.Distance(ret.vInitPos, _otherPerson.vInitPos);
                if (distPlayer < minDist)
                {
                    minDist = distPlayer;
                    target = _otherPerson;
                }
            }
        }
        else
        {
            Person main_com = null;
            Person sub_com = null;
            if (mGameController != null)
            {
                main_com = mGameController.mPERSON_1P;
                sub_com = mGameController.mPERSON_2P;
            }
            float dist1 = 10000000;
            float dist2 = 10000000;
            float dist = 0;
            if (main_com != null)
            {
                if (main_com.nDeath == 0)
                {
                    dist1 = Vector3.Distance(ret.vInitPos, main_com.vInitPos);
                }
            }
            if (sub_com != null)
            {
                if (sub_com.nDeath == 0)
                {
                    dist2 = Vector3.Distance(ret.vInitPos, sub_com.vInitPos);
                }
            }
            if (main_com != null || sub_com != null)
            {
                if (dist1 < dist2)
                {
                    target = main_com;
                    dist = dist1;
                }
                else
                {
                    target = sub_com;
                    dist = dist2;
                }
            }
        }
        return target;
    }

    void AI_MOVE_STOP()
    {
        OnMove(new int[2] {0, 0});
    }

    void AI_ATTACK()
    {
        // AI presses go through the same button path as input, delays and pairing included.
        OnButton("Z");
    }

    void AI_JUMP()
    {
        OnButton("X");
    }

    void AI_NC()
    {
        OnButton("C");
    }

    void AI_CATCHTHROW()
    {
        OnButton("X");
    }

    /// <summary>
    /// Steps toward the target with dead zones, so an axis stays at 0 within xDist or yDist.
    /// Example: at x 500, a target at 560 with xDist 100 gives 0, and one at 700 gives 1. Returns
    /// true only when moving on both axes.
    /// </summary>
    private bool AI_MOVE_NEAR_TARGET(int xDist = 50, int yDist = 50)
    {
        Person tarObj = AI_searchNear(IsMainPlayer);
        if (tarObj != null)
        {
            Vector3 target = tarObj.vInitPos;

            int x = 0;
            int y = 0;
            // y follows depth, so y = 1 makes OnMove raise z and with it y.
            if (Mathf.Abs(vInitPos.y - target.y) < yDist)
            {
                y = 0;
            }
            else if (vInitPos.y > target.y)
            {
                y = -1;
            }
            else if (vInitPos.y < target.y)
            {
                y = 1;
            }

            if (Mathf.Abs(vInitPos.x - target.x) < xDist)
            {
                x = 0;
            }
            else if (vInitPos.x > target.x)
            {
                x = -1;
            }
            else if (vInitPos.x < target.x)
            {
                x = 1;
            }

            OnMove(new int[2] {x, y});
            if (x != 0 && y != 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Self-scheduling AI loop. It stops for good when IsAI is false, and retries every second
    /// while HP is 0, lifeTime is still 0, the Person is dead or it is inactive. Otherwise it draws
    /// 1 to 999 and picks an action by AI_STEP; holding forces step 2 and riding step 3.
    /// </summary>
    private void AIProc()
    {
        float fTime = 1.0f;

        if (!IsAI)
        {
            return;
        }
        if (mNowHP == 0 || lifeTime == 0 || nDeath > 0 || IsActivePlayer == false)
        {
            Invoke("AIProc", fTime);
            return;
        }
        // Clearing pending calls keeps a second chain from running alongside this one.
        CancelInvoke("AIProc");

        var iRnd = Random.Range(1, 1000);

        if (mIsCatchEnemy)
        {
            Debug.Log("캐치에니미");
            AI_STEP = 2;
        }
        if (IsRideHorse())
        {
            AI_STEP = 3;
        }
        switch (AI_STEP)
        {
                #region A Type

            case 0:
            {
                AI_STEP = 0;
                // Roaming odds: 1 to 99 attack, about 10%; 100 to 199 jump with a follow-up attack
                // chance; 200 to 699 move, randomly in boss mode; the rest stop.
                if (iRnd < 100)
                {
                    AI_MOVE_STOP();
                    AI_ATTACK();
                    Invoke("AIProc", 1f*fTime);
                }
                else if (iRnd < 200)
                {
                    AI_STEP = 1;
                    AI_JUMP();
                    Invoke("AIProc", 0.5f*fTime);
                }
                else if (iRnd < 700)
                {
                    if (SaveLoad.game.GameMode == GAMEMODE.GM_BOSS)
                    {
                        OnMove(new int[2] {Random.Range(-1, 2), Random.Range(-1, 2)});
                    }
                    else
                    {
                        AI_MOVE_NEAR_TARGET(100, 50);
                    }
                    Invoke("AIProc", 0.3f*fTime);
                }
                else
                {
                    AI_MOVE_STOP();
                    Invoke("AIProc", 1f*fTime);
                }
                break;
            }
            case 1:
            {
                AI_STEP = 0;
                if (iRnd < 500)
                {
                    AI_ATTACK();
                }
                Invoke("AIProc", 1f*fTime);
                break;
            }
            case 2:
            {
                // Holding: hack at about 80% odds up to 10 times per hold, otherwise throw to the
                // right about 10% of the time, otherwise wait.
                if (iRnd < 800 && ncCount < 10)
                {
                    AI_NC();
                    ncCount++;
                    Invoke("AIProc", 0.5f*fTime);
                }
                else if (iRnd < 900)
                {
                    ncCount = 0;
                    OnMove(new int[2] {1, 0});
                    // Holding right and pressing X makes the delayed OnButton_Jump throw the
                    // captive to the right.
                    AI_CATCHTHROW();
                    Invoke("AIProc", 1f*fTime);
                }
                else
                {
                    Invoke("AIProc", 1f*fTime);
                }
                AI_STEP = 0;
                break;
            }
            case 3:
            {
                if (iRnd < 100)
                {
                    AI_MOVE_NEAR_TARGET(100, 50);
                    Invoke("AIProc", 0.3f*fTime);
                }
                else if (iRnd < 100)
                {
                    AI_MOVE_NEAR_TARGET(100, 50);
                    Invoke("AIProc", 0.3f*fTime);
                }
                else if (iRnd < 300)
                {
                    AI_JUMP();
                    Invoke("AIProc", 0.5f*fTime);
                }
                else if (iRnd < 600)
                {
                    AI_ATTACK();
                    Invoke("AIProc", 0.5f*fTime);
                }
                else if (iRnd < 800)
                {
                    OnMove(new int[2] {0, -1});
                    Invoke("AIProc", 0.5f*fTime);
                }
                else
                {
                    AI_MOVE_STOP();
                    Invoke("AIProc", 0.5f*fTime);
                }
                AI_STEP = 0;
                break;
            }
                #endregion
            default:
            {
                Invoke("AIProc", 2.0f*fTime);
                break;
            }
        }
    }

    #region main loop update

    /// <summary>
    /// Per-step simulation. It updates the boss bar, bob and base height, then either runs the
    /// death arc with clamps and returns early, or runs the watchdog, jump or ground handling,
    /// slide, cooldowns, dragging of a captive or horse, activation, the player tether and the
    /// clamps, and finally derives y from z.
    /// </summary>
    void FixedUpdate()
    {
        if (mIsBoss)
        {
            if (oldmMaxHP != mMaxHP || oldmNowHP != mNowHP)
            {
                mGameController.mUiController.SetBossHpp(mMaxHP, mNowHP);
            }
        }

        oldmMaxHP = mMaxHP;
        oldmNowHP = mNowHP;

        airTweenProc();
        AniHeightProc();

        if (nDeath > 0)
        {
            if (mDeathState == 1)
            {
                // Rising part of the death arc; the drift uses the walk speed.
                if (DeathHeightForce > 0)
                {
                    if (DeathLR > 0)
                    {
                        RightMoveUpdate();
                    }
                    else if (DeathLR < 0)
                    {
                        LeftMoveUpdate();
                    }
                    DeathHeightNow += DeathHeightForce/1.2f*Time.deltaTime;
                    DeathHeightForce -= DeathHeightGravity/1.2f*Time.deltaTime;
                }
                else
                {
                    mDeathState = 2;
                }
            }
            else if (mDeathState == 2)
            {
                if (DeathHeightNow > 0)
                {
                    if (DeathLR > 0)
                    {
                        RightMoveUpdate();
                    }
                    else if (DeathLR < 0)
                    {
                        LeftMoveUpdate();
                    }

                    DeathHeightNow -= DeathHeightForce/1.2f*Time.deltaTime;
                    if (DeathHeightNow < 0)
                    {
                        DeathHeightNow = 0;
                    }
                    DeathHeightForce += DeathHeightGravity/1.2f*Time.deltaTime;
                }
                else
                {
                    // Landed: Death2 plays, the sprite fades to half alpha, and an enemy asks the
                    // controller to remove it. Setting nDeath to 2 keeps this from repeating.
                    if (nDeath == 1)
                    {
                        mPersonAni.Play("Death2");
                        DeathHeightNow = 0f;
                        nDeath = 2;
                        tk2dSprite _tpSprite = personObject.GetComponent<tk2dSprite>();
                        _tpSprite.color = new Color(_tpSprite.color.r, _tpSprite.color.g, _tpSprite.color.b, 0.5f);
                        if (!IsMainPlayer && mGameController != null)
                        {
                            mGameController.SendMessage("DestroyPlayer", this.gameObject);
                        }
                    }
                }
            }

            if (mGameController != null)
            {
                if (vInitPos.x < mGameController.mlimitLeft)
                {
                    vInitPos.x = mGameController.mlimitLeft;
                }
                if (vInitPos.x > mGameController.mlimitRight)
                {
                    vInitPos.x = mGameController.mlimitRight;
                }
            }
            // Keeps x at least 150 even without a controller.
            if (vInitPos.x < 50*xMulti)
            {
                vInitPos.x = 50*xMulti;
            }
            if (vInitPos.z > 340f)
            {
                vInitPos.z = 340f;
            }
            else if (vInitPos.z < 50f)
            {
                vInitPos.z = 50f;
            }
            // y is derived from depth here as well, as at the end of a normal step.
            vInitPos.y = vInitPos.z/2*yMulti;
            return;
        }

        MeshRenderer mesh = gameObject.GetComponent<MeshRenderer>();

        if (oldCollection != mPersonSprite.Collection.name)
        {
            oldCollection = mPersonSprite.Collection.name;
            watchdogTimer = 0;
        }

        if (oldSpriteId != mPersonSprite.spriteId)
        {
            oldSpriteId = mPersonSprite.spriteId;
            watchdogTimer = 0;
        }

        watchdogTimer += Time.deltaTime;
        // No frame or collection change for 3 s in one of these statuses resets this Person to a
        // plain standing state.
        if (watchdogTimer > 3)
        {
            watchdogTimer = 0;
            if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_JUMP ||
                mPersonStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                mPersonStatus == PERSON_STATUS.PERSON_STATUS_JUMP_ATTACK ||
                mPersonStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_ESCAPE)
            {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND, true))
                {
                    mJumpState = 0;
                    mAttackState = false;
                    mIsRideHorse = false;
                    mHorseWait = 0f;
                    mIsCatchEnemy = false;
                    mEnemyObject = null;
                    mHorseObject = null;
                    mbAttackSuccess = false;
                    bNowForce = false;
                    mIsDie1 = 0;
                }
            }
        }

        if (mJumpState == 1)
        {
            if (jumpHeightForce > 0)
            {
                if (jumpLR > 0)
                {
                    RightMoveUpdate();
                }
                else if (jumpLR < 0)
                {
                    LeftMoveUpdate();
                }
                // Example Jump(400) with 0.02 s steps: the first step adds 400 / 1.2 * 0.02, about
                // 6.7 units, and the force drops by about 26.7.
                jumpHeightNow += jumpHeightForce/1.2f*Time.deltaTime;
                jumpHeightForce -= jumpHeightGravity/1.2f*Time.deltaTime;
            }
            else
            {
                mJumpState = 2;
            }
        }
        else if (mJumpState == 2)
        {
            if (jumpHeightNow > 0)
            {
                if (jumpLR > 0)
                {
                    RightMoveUpdate();
                }
                else if (jumpLR < 0)
                {
                    LeftMoveUpdate();
                }

                jumpHeightNow -= jumpHeightForce/1.2f*Time.deltaTime;
                if (jumpHeightNow < 0)
                {
                    jumpHeightNow = 0;
                }
                jumpHeightForce += jumpHeightGravity/1.2f*Time.deltaTime;
            }
            else
            {
                // Landing. A thrown body goes to DIE2. The low-high of "person_s1knife" and the
                // escape keep their status and leave it to their block timers; everyone else
                // stands and turns to the held direction.
                if (mIsDie1 == 0)
                {
                    if (mObjectName == "person_s1knife" &&
                        mPersonStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_LOWHIGH)
                    {
                    }
                    else
                    {
                        if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_ATTACK_ESCAPE)
                        {
                        }
                        else if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
                        {
                            if (moveHori > 0)
                            {
                                SetFlipRight(true);
                            }
                            else if (moveHori < 0)
                            {
                                SetFlipRight(false);
                            }
                            mPersonAni.Play("Stand");
                        }
                    }
                }
                else
                {
                    OnEndCatchThrowDie2();
                }
                jumpHeightNow = 0f;
                mJumpState = 0;
            }
        }
        else
        {
            // Walk input moves the Person only when it is neither sliding nor stunned, and only in
            // the standing, walking, horse or carrying statuses.
            if (!bNowForce && !mAttackedState)
            {
                if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_STAND ||
                    mPersonStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                    mPersonStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND ||
                    mPersonStatus == PERSON_STATUS.PERSON_STATUS_HORSE_WALK ||
                    mPersonStatus == PERSON_STATUS.PERSON_STATUS_CATCH_WALK)
                {
                    if (moveVert > 0)
                    {
                        UpMoveUpdate();
                    }
                    else if (moveVert < 0)
                    {
                        DownMoveUpdate();
                    }
                    if (moveHori > 0)
                    {
                        RightMoveUpdate();
                    }
                    else if (moveHori < 0)
                    {
                        LeftMoveUpdate();
                    }
                }

                if (mIsRideHorse)
                {
                    if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_HORSE_WALK ||
                        mPersonStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND)
                    {
                        if (moveHori > 0)
                        {
                            SetFlipRight(true);
                        }
                        else if (moveHori < 0)
                        {
                            SetFlipRight(false);
                        }
                        // Horse idle and walk follow the input. The HORSE_STAND check keeps
                        // Horse_Walk from restarting every step.
                        if (moveVert == 0 && moveHori == 0)
                        {
                            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_STAND))
                            {
                                mPersonAni.Play("Horse_Stand");
                            }
                        }
                        else if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND &&
                                 SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_WALK))
                        {
                            mPersonAni.Play("Horse_Walk");
                        }
                    }
                }
                else if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
                         mPersonStatus == PERSON_STATUS.PERSON_STATUS_STAND)
                {
                    if (moveHori > 0)
                    {
                        SetFlipRight(true);
                    }
                    else if (moveHori < 0)
                    {
                        SetFlipRight(false);
                    }
                    if (moveVert == 0 && moveHori == 0)
                    {
                        // STAND succeeds only when coming from WALK, since the table rejects STAND
                        // to STAND, so Stand is not restarted every step.
                        if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
                        {
                            mPersonAni.Play("Stand");
                        }
                    }
                    else if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_STAND &&
                             SetPersonStatus(PERSON_STATUS.PERSON_STATUS_WALK))
                    {
                        mPersonAni.Play("Walk");
                    }
                }
                else if (mObjectName == "person_yupo" || mObjectName == "person_seohwang"
                         || mObjectName == "person_huger" || mObjectName == "person_hahudon")
                { //chain 
                    // yupo, seohwang, huger and hahudon may walk while holding. Moving switches
                    // CATCH to CATCH_WALK and pauses the release; stopping switches back and
                    // rearms it for 1 s. Nothing in this class puts other holders in CATCH_WALK,
                    // so they stay put while holding.
                    if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_CATCH_WALK ||
                        mPersonStatus == PERSON_STATUS.PERSON_STATUS_CATCH)
                    {
                        if (moveHori > 0)
                        {
                            SetFlipRight(true);
                        }
                        else if (moveHori < 0)
                        {
                            SetFlipRight(false);
                        }
                        if (moveVert == 0 && moveHori == 0)
                        {
                            if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_CATCH))
                            {
                                string enemyName = mEnemyObject.mObjectName.Substring(7);
                                mPersonAni.Play("Catch_" + enemyName);
                                Invoke("OnEndCatch", 1f);
                            }
                        }
                        else if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_CATCH &&
                                 SetPersonStatus(PERSON_STATUS.PERSON_STATUS_CATCH_WALK))
                        {
                            string enemyName = mEnemyObject.mObjectName.Substring(7);
                            mPersonAni.Play("CatchWalk_" + enemyName);
                            CancelInvoke("OnEndCatch");
                        }
                    }
                }
            }
        }

        // Slide: LRForceMax shrinks by LRForceDec * deltaTime * 1.4 and the position moves by what
        // remains times xMulti. Once it is spent, a mounted run ends in HORSE_WALK.
        if (bNowForce)
        {
            if (LRForceMax > 0f)
            {
                LRForceMax -= LRForceDec*Time.deltaTime*1.4f;
                if (forceLR > 0)
                {
                    vInitPos += new Vector3(LRForceMax*xMulti, 0f);
                }
                else
                {
                    vInitPos -= new Vector3(LRForceMax*xMulti, 0f);
                }
            }
            else
            {
                if (mIsRideHorse)
                {
                    mIsHorseRun = false;
                    if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_HORSE_WALK))
                    {
                        if (moveHori > 0)
                        {
                            SetFlipRight(true);
                        }
                        else if (moveHori < 0)
                        {
                            SetFlipRight(false);
                        }
                        mPersonAni.Play("Horse_Walk");
                    }
                }

                bNowForce = false;
            }
        }



        // Cooldowns count down in seconds and snap to 0 once they pass it.
        if (mHorseWait > 0) {
			mHorseWait -= 1f*Time.deltaTime;
		} else {
			if (mHorseWait != 0) {
				Debug.Log("zero horse");	
			}
			mHorseWait = 0;
		}

		if (mCatchWait > 0) {
			mCatchWait -= 1f*Time.deltaTime;
		} else {
			mCatchWait = 0;
		}
		
		// Crossing zero stands a downed body up, if the table allows STAND from its status.
		if (mDieWait > 0) {
			mDieWait -= 1f*Time.deltaTime;
		} else {
			if (mDieWait != 0) {
                if (SetPersonStatus(PERSON_STATUS.PERSON_STATUS_STAND))
                {
					mIsDie1 = 0;
					mPersonAni.Play("Stand");
				}
			}
            mDieWait = 0;
		}
		// The captive or horse is moved onto this position while the holder or rider is in one of
		// these statuses, and stays hidden meanwhile.
		if (mPersonStatus == PERSON_STATUS.PERSON_STATUS_CATCH ||
		    mPersonStatus == PERSON_STATUS.PERSON_STATUS_CATCH_WALK ||
		    mPersonStatus == PERSON_STATUS.PERSON_STATUS_WALK ||
            mPersonStatus == PERSON_STATUS.PERSON_STATUS_HORSE_WALK ||
            mPersonStatus == PERSON_STATUS.PERSON_STATUS_HORSE_STAND ||
		    mPersonStatus == PERSON_STATUS.PERSON_STATUS_HORSE_RUN) {
			if (mIsCatchEnemy) {
				mEnemyObject.vInitPos = new Vector3(vInitPos.x, vInitPos.y, vInitPos.z);
			} else if (mIsRideHorse) {
				mHorseObject.vInitPos = new Vector3(vInitPos.x, vInitPos.y, vInitPos.z);
			}
		}

		// An inactive Person skips the rest of the step until it is inside the camera span or
		// alarmed. On activation it alerts its friends and raises the boss alarm once if it or a
		// friend is a boss.
		if (!IsActivePlayer && nDeath == 0 && mGameController != null) {
            if ((vInitPos.x >= mGameController.GetCameraPosLeft() && vInitPos.x <= mGameController.GetCameraPosRight()) || AI_ALARM == true)
            {
                IsActivePlayer = true;

                bool bBossAlarm = false;
                if (mListFriend != null)
                {
                    foreach (Person player in mListFriend)
                    {
                        player.AI_ALARM = true;
                        if (player.mIsBoss || this.mIsBoss)
                        {
                            if (!bBossAlarm)
                            {
                                bBossAlarm = true;
                                mGameController.BossAlarm();
                            }
                        }
                    }
                }

            }
            else
            {
                return;
            }
		}

		// IsCameraIn latches once the Person is on camera.
		if (vInitPos.x >= mGameController.GetCameraPosLeft() && vInitPos.x <= mGameController.GetCameraPosRight()) {
			IsCameraIn = true;
		}

		// Tether for main players: when GetDistanceX exceeds GetDistanceMax, x moves by the
		// excess, using GetDistanceX(true) for the second player and GetDistanceX(false) for the
		// first.
		if (IsMainPlayer && mGameController != null) {
			if (mGameController.GetDistanceX(true) > mGameController.GetDistanceMax() && Is1P == false) {
				vInitPos.x += mGameController.GetDistanceX(true) - mGameController.GetDistanceMax();
			}

			if (mGameController.GetDistanceX(false) > mGameController.GetDistanceMax() && Is1P == true) {
				vInitPos.x += mGameController.GetDistanceX(false) - mGameController.GetDistanceMax();
			}
		}

		//길막
		bool bLRLimit = false;
        bool bLRLimit2 = false;
        // Once it has been on camera and while alive, x stays within 100 units outside the camera
        // edges and within the level limits, and main players stay 50 units inside those limits.
        if (mGameController != null && IsCameraIn && nDeath==0 )
        {
            if (vInitPos.x < mGameController.GetCameraPosLeft() - 100)
            {
                vInitPos.x = mGameController.GetCameraPosLeft() - 100;
                bLRLimit = true;
            }
            if (vInitPos.x > mGameController.GetCameraPosRight() + 100)
            {
                vInitPos.x = mGameController.GetCameraPosRight() + 100;
                bLRLimit2 = true;
            }
			if (vInitPos.x < mGameController.mlimitLeft) {
				vInitPos.x = mGameController.mlimitLeft;
				bLRLimit = true;
			}
			if (vInitPos.x > mGameController.mlimitRight) {
				vInitPos.x = mGameController.mlimitRight;
				bLRLimit2 = true;
			}
			if (IsMainPlayer) {
				if (vInitPos.x < mGameController.mlimitLeft + 50) {
					vInitPos.x = mGameController.mlimitLeft + 50;
					bLRLimit = true;
				}
				if (vInitPos.x > mGameController.mlimitRight - 50) {
					vInitPos.x = mGameController.mlimitRight - 50;
					bLRLimit2 = true;
				}
			}
		}
        // Hitting the left limit during an airborne slide sends the slide and jump drift right and
        // turns the Person right, and while falling the slide is also halved. The right limit
        // mirrors this.
        if (bLRLimit)
        {
            if (bNowForce && mJumpState > 0)
            {
                if (mJumpState == 1)
                {

                }
                else
                {
                    LRForceMax = LRForceMax * 0.5f;
                }
                forceLR = 1;
                jumpLR = 1;
                SetFlipRight(true);
            }
        }
        if (bLRLimit2)
        {
            if (bNowForce && mJumpState > 0)
            {
                if (mJumpState == 1)
                {

                }
                else
                {
                    LRForceMax = LRForceMax * 0.5f;
                }
                forceLR = -1;
                jumpLR = -1;
                SetFlipRight(false);
            }
        }
		// Depth is clamped to 50..340 and y is derived from it, so y runs from 75 to 510.
		if (vInitPos.z > 340f) {
			vInitPos.z = 340f;
		} else if (vInitPos.z < 50f) {
			vInitPos.z = 50f;
		}
		vInitPos.y = vInitPos.z / 2 * yMulti;
	}

    #endregion


    /// <summary>
    /// Places the Person and refreshes its HP bar on the player side; the controller must be
    /// present.
    /// </summary>
    public void SetInitPos(Vector3 vPos)
    {
        vInitPos = vPos;
        mGameController.mUiController.SetHpp(Is1P, true, mMaxHP, mNowHP);
    }

    /// <summary>
    /// Renders the simulation. The body sprite sits at the base height plus the rounded jump, bob
    /// and hack heights, and the object at vInitPos rounded to whole units. It also checks for
    /// stage changes and adds to lifeTime.
    /// </summary>
    void Update()
    {
        mNowJumpPos = Mathf.RoundToInt(jumpHeightNow);
        mNowAirtweenPos = Mathf.RoundToInt(airtweenCurr);
        mNowHackHeight = Mathf.RoundToInt(HackHeight);

		// During a hack the bob is left out for "person_hahudon".
		if (mObjectName == "person_hahudon" && HackHeight != 0)
        {
            mNowAirtweenPos = 0;
        }

        personObject.transform.localPosition = new Vector3(0f,
            mBaseYPos
            + Mathf.RoundToInt(jumpHeightNow)
            + (nowAniDeath2 ? 0 : mNowAirtweenPos)
            + Mathf.RoundToInt(HackHeight), 0f);

        transform.localPosition = new Vector3(
            Mathf.RoundToInt(vInitPos.x),
            Mathf.RoundToInt(vInitPos.y),
            Mathf.RoundToInt(vInitPos.z));

        CheckChangedStage();

        lifeTime += Time.deltaTime;
    }

    /// <summary>
    /// Bob for "person_hahudon". Four phases move airtweenCurr up, down, further down and back up,
    /// with a step that shrinks or grows by 0.02 between 0 and 0.3. The first phase adds 0.3 + 0.28
    /// + ... + 0.02, about 2.4, so the bob swings roughly 2 units either side of 0 and resets to 0
    /// after the fourth phase. At 0 HP it holds at 0.
    /// </summary>
    private void airTweenProc()
    {
        if (mNowHP == 0)
        {
            airtweenCurr = 0;
            return;
        }

        if (mObjectName != "person_hahudon")
        {
            return;
        }
        switch (tweenStatus)
        {
            case 0:
            {
                if (airtweenInc > 0)
                {
                    airtweenCurr += airtweenInc;
                    airtweenInc -= airtweenIncValue;
                }
                else
                {
                    tweenStatus = 1;
                }
                break;
            }
            case 1:
            {
                if (airtweenInc < airtweenMax)
                {
                    airtweenCurr -= airtweenInc;
                    airtweenInc += airtweenIncValue;
                }
                else
                {
                    tweenStatus = 2;
                }
                break;
            }
            case 2:
            {
                if (airtweenInc > 0)
                {
                    airtweenCurr -= airtweenInc;
                    airtweenInc -= airtweenIncValue;
                }
                else
                {
                    tweenStatus = 3;
                }
                break;
            }
            case 3:
            {
                if (airtweenInc < airtweenMax)
                {
                    airtweenCurr += airtweenInc;
                    airtweenInc += airtweenIncValue;
                }
                else
                {
                    airtweenCurr = 0;
                    airtweenInc = airtweenMax;
                    tweenStatus = 0;
                }
                break;
            }
        }
    }
}
