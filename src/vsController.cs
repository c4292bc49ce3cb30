/*
 * Runs a versus-mode character select screen whose state lives in the shared SaveLoad.game object.
 * Start loads that state, looks up every UI child by name under baseSprParent, plays an instant
 * fade-in, then calls refreshLock and ViewCharMsgSelect to draw lock state, money and prompts.
 * Each character-cell handler forwards to OnClickChar, which either records the pick in
 * Player1Char or Player2Char and redraws prompts, or opens the unlock window priced by
 * GetListPersonMoney. OnClickLockYes spends gameMoney and writes the unlock into SaveLoad.game.
 * The start paths and Escape all call SaveLoad.Save before loading another scene, so the next
 * scene reads the saved choices.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class vsController : MonoBehaviour
{
    /// <summary>
    /// Holds the tk2dTextMesh that Start caches into mTextMesh.
    /// </summary>
    public GameObject mTextMeshObj;

    private bool Is_GoingGame;

    private tk2dTextMesh mTextMesh;

    /// <summary>
    /// Root for every lookup in Start. It must have children named "SelectPlayer" and "TriBtnArea",
    /// or Start throws when it reads .gameObject from a missing child.
    /// </summary>
    public GameObject baseSprParent;

    /// <summary>
    /// Parent of the prompts, marks, diamonds, character cells, the unlock window and the SCORES
    /// digit group.
    /// </summary>
    private GameObject SelectPlayer;

    /// <summary>
    /// Prompt objects. ViewCharMsgSelect shows at most one of the 1P, 2P, AI and Boss1 prompts at a
    /// time, based on which slots in SaveLoad.game are still empty.
    /// </summary>
    private GameObject MsgSelect1P;
    private GameObject MsgSelect2P;
    private GameObject MsgSelect1PAI;
    private GameObject MsgSelect1Boss1;
    private GameObject MsgSelect1Boss2;
    private GameObject MsgSelect1Boss3;
    private GameObject MsgSelect1Boss4;

    /// <summary>
    /// Cursor marks. VisibleMark moves each one onto the chosen character's cell, and MarkStartBtn
    /// appears only when both slots are filled.
    /// </summary>
    private GameObject MarkStartBtn;
    private GameObject MarkSelect1P;
    private GameObject MarkSelect2P;
    private GameObject MarkSelect1PAI;
    private GameObject MarkSelectBoss1;
    private GameObject MarkSelectBoss2;
    private GameObject MarkSelectBoss3;
    private GameObject MarkSelectBoss4;

    private GameObject DiamondBoss1;
    private GameObject DiamondBoss2;
    private GameObject DiamondBoss3;
    private GameObject DiamondBoss4;

    /// <summary>
    /// Left-side character cells, which go with Player1Char. Their MeshRenderer.enabled flag is the
    /// lock state that refreshLock writes and OnClickChar reads back.
    /// </summary>
    private GameObject LEFT_kanu;
    private GameObject LEFT_zangbi;
    private GameObject LEFT_joun;
    private GameObject LEFT_japzol;
    private GameObject LEFT_boo;
    private GameObject LEFT_bow;
    private GameObject LEFT_knife;
    private GameObject LEFT_catchman;
    private GameObject LEFT_horse;
    private GameObject LEFT_seohwang;
    private GameObject LEFT_huger;
    private GameObject LEFT_hahudon;
    private GameObject LEFT_yupo;
    private GameObject LEFT_random;

    /// <summary>
    /// Right-side character cells, which go with Player2Char. They use the same renderer-as-lock
    /// convention as the left cells.
    /// </summary>
    private GameObject RIGHT_kanu;
    private GameObject RIGHT_zangbi;
    private GameObject RIGHT_joun;
    private GameObject RIGHT_japzol;
    private GameObject RIGHT_boo;
    private GameObject RIGHT_bow;
    private GameObject RIGHT_knife;
    private GameObject RIGHT_catchman;
    private GameObject RIGHT_horse;
    private GameObject RIGHT_seohwang;
    private GameObject RIGHT_huger;
    private GameObject RIGHT_hahudon;
    private GameObject RIGHT_yupo;
    private GameObject RIGHT_random;

    /// <summary>
    /// While UnLockWin is active, OnClickChar ignores all character clicks.
    /// </summary>
    private GameObject UnLockWin;
    /// <summary>
    /// DispMoney fills M1 to M10 with the unlock price. M0 is looked up but never given a digit.
    /// </summary>
    private GameObject lock_char;
    private GameObject MoneyUI_M0;
    private GameObject MoneyUI_M1;
    private GameObject MoneyUI_M2;
    private GameObject MoneyUI_M3;
    private GameObject MoneyUI_M4;
    private GameObject MoneyUI_M5;
    private GameObject MoneyUI_M6;
    private GameObject MoneyUI_M7;
    private GameObject MoneyUI_M8;
    private GameObject MoneyUI_M9;
    private GameObject MoneyUI_M10;

    /// <summary>
    /// Ten digit sprites under SCORES. DispScoreMoney writes the player's gameMoney into them, S1
    /// being the most significant digit.
    /// </summary>
    private GameObject MoneyUI_S1;
    private GameObject MoneyUI_S2;
    private GameObject MoneyUI_S3;
    private GameObject MoneyUI_S4;
    private GameObject MoneyUI_S5;
    private GameObject MoneyUI_S6;
    private GameObject MoneyUI_S7;
    private GameObject MoneyUI_S8;
    private GameObject MoneyUI_S9;
    private GameObject MoneyUI_S10;


    private GameObject TriBtnArea;
    private GameObject ClickToStartArea;
    private GameObject ClickToStart;

    /// <summary>
    /// Flipped on each tick of InvokeClickToStart to blink the ClickToStart object.
    /// </summary>
    private bool ToggleClickToStart;

    /// <summary>
    /// Set by OnClickChar when the unlock window opens, and read by OnClickLockYes when the
    /// purchase is confirmed.
    /// </summary>
    private int mUnlockPrice;
    private string mUnlockPerson = string.Empty;

    // Use this for initialization
    void Start()
    {
        // Creates a Game when none exists yet, so the log line and anything before Load can read
        // gameMoney without a null reference.
        if (SaveLoad.game == null)
        {
            SaveLoad.game = new Game();
            Debug.Log("널2" + SaveLoad.game.gameMoney.ToString());
        }
        SaveLoad.Load();
        Debug.Log("MONEY:" + SaveLoad.game.gameMoney.ToString());

        // Transform.FindChild returns null for a missing name, so each of these lookups throws if
        // the scene hierarchy lacks that exact child name.
        SelectPlayer = baseSprParent.transform.FindChild("SelectPlayer").gameObject;
        TriBtnArea = baseSprParent.transform.FindChild("TriBtnArea").gameObject;
        MsgSelect1P = SelectPlayer.transform.FindChild("MsgSelect1P").gameObject;
        MsgSelect2P = SelectPlayer.transform.FindChild("MsgSelect2P").gameObject;
        MsgSelect1PAI = SelectPlayer.transform.FindChild("MsgSelect1PAI").gameObject;
        MsgSelect1Boss1 = SelectPlayer.transform.FindChild("MsgSelect1Boss1").gameObject;
        MsgSelect1Boss2 = SelectPlayer.transform.FindChild("MsgSelect1Boss2").gameObject;
        MsgSelect1Boss3 = SelectPlayer.transform.FindChild("MsgSelect1Boss3").gameObject;
        MsgSelect1Boss4 = SelectPlayer.transform.FindChild("MsgSelect1Boss4").gameObject;
        MarkStartBtn = SelectPlayer.transform.FindChild("MarkStartBtn").gameObject;
        MarkSelect1P = SelectPlayer.transform.FindChild("MarkSelect1P").gameObject;
        MarkSelect2P = SelectPlayer.transform.FindChild("MarkSelect2P").gameObject;
        MarkSelect1PAI = SelectPlayer.transform.FindChild("MarkSelect1PAI").gameObject;
        MarkSelectBoss1 = SelectPlayer.transform.FindChild("MarkSelectBoss1").gameObject;
        MarkSelectBoss2 = SelectPlayer.transform.FindChild("MarkSelectBoss2").gameObject;
        MarkSelectBoss3 = SelectPlayer.transform.FindChild("MarkSelectBoss3").gameObject;
        MarkSelectBoss4 = SelectPlayer.transform.FindChild("MarkSelectBoss4").gameObject;

        DiamondBoss1 = SelectPlayer.transform.FindChild("DiamondBoss1").gameObject;
        DiamondBoss2 = SelectPlayer.transform.FindChild("DiamondBoss2").gameObject;
        DiamondBoss3 = SelectPlayer.transform.FindChild("DiamondBoss3").gameObject;
        DiamondBoss4 = SelectPlayer.transform.FindChild("DiamondBoss4").gameObject;

        LEFT_kanu = SelectPlayer.transform.FindChild("LEFT_kanu").gameObject;
        LEFT_zangbi = SelectPlayer.transform.FindChild("LEFT_zangbi").gameObject;
        LEFT_joun = SelectPlayer.transform.FindChild("LEFT_joun").gameObject;
        LEFT_japzol = SelectPlayer.transform.FindChild("LEFT_japzol").gameObject;
        LEFT_boo = SelectPlayer.transform.FindChild("LEFT_boo").gameObject;
        LEFT_bow = SelectPlayer.transform.FindChild("LEFT_bow").gameObject;
        LEFT_knife = SelectPlayer.transform.FindChild("LEFT_knife").gameObject;
        LEFT_catchman = SelectPlayer.transform.FindChild("LEFT_catchman").gameObject;
        LEFT_horse = SelectPlayer.transform.FindChild("LEFT_horse").gameObject;
        LEFT_seohwang = SelectPlayer.transform.FindChild("LEFT_seohwang").gameObject;
        LEFT_huger = SelectPlayer.transform.FindChild("LEFT_huger").gameObject;
        LEFT_hahudon = SelectPlayer.transform.FindChild("LEFT_hahudon").gameObject;
        LEFT_yupo = SelectPlayer.transform.FindChild("LEFT_yupo").gameObject;
        LEFT_random = SelectPlayer.transform.FindChild("LEFT_random").gameObject;

        RIGHT_kanu = SelectPlayer.transform.FindChild("RIGHT_kanu").gameObject;
        RIGHT_zangbi = SelectPlayer.transform.FindChild("RIGHT_zangbi").gameObject;
        RIGHT_joun = SelectPlayer.transform.FindChild("RIGHT_joun").gameObject;
        RIGHT_japzol = SelectPlayer.transform.FindChild("RIGHT_japzol").gameObject;
        RIGHT_boo = SelectPlayer.transform.FindChild("RIGHT_boo").gameObject;
        RIGHT_bow = SelectPlayer.transform.FindChild("RIGHT_bow").gameObject;
        RIGHT_knife = SelectPlayer.transform.FindChild("RIGHT_knife").gameObject;
        RIGHT_catchman = SelectPlayer.transform.FindChild("RIGHT_catchman").gameObject;
        RIGHT_horse = SelectPlayer.transform.FindChild("RIGHT_horse").gameObject;
        RIGHT_seohwang = SelectPlayer.transform.FindChild("RIGHT_seohwang").gameObject;
        RIGHT_huger = SelectPlayer.transform.FindChild("RIGHT_huger").gameObject;
        RIGHT_hahudon = SelectPlayer.transform.FindChild("RIGHT_hahudon").gameObject;
        RIGHT_yupo = SelectPlayer.transform.FindChild("RIGHT_yupo").gameObject;
        RIGHT_random = SelectPlayer.transform.FindChild("RIGHT_random").gameObject;

        UnLockWin       = SelectPlayer.transform.FindChild("UnLockWin").gameObject;
        // lock_char and the M digits live inside UnLockWin, not directly under SelectPlayer.
        lock_char       = UnLockWin.transform.FindChild("lock_char").gameObject;
        MoneyUI_M0 = UnLockWin.transform.FindChild("M0").gameObject;
        MoneyUI_M1 = UnLockWin.transform.FindChild("M1").gameObject;
        MoneyUI_M2 = UnLockWin.transform.FindChild("M2").gameObject;
        MoneyUI_M3 = UnLockWin.transform.FindChild("M3").gameObject;
        MoneyUI_M4 = UnLockWin.transform.FindChild("M4").gameObject;
        MoneyUI_M5 = UnLockWin.transform.FindChild("M5").gameObject;
        MoneyUI_M6 = UnLockWin.transform.FindChild("M6").gameObject;
        MoneyUI_M7 = UnLockWin.transform.FindChild("M7").gameObject;
        MoneyUI_M8 = UnLockWin.transform.FindChild("M8").gameObject;
        MoneyUI_M9 = UnLockWin.transform.FindChild("M9").gameObject;
        MoneyUI_M10 = UnLockWin.transform.FindChild("M10").gameObject;

        // SCORES is only needed to reach its S1 to S10 children, so it stays a local variable.
        GameObject Scores = SelectPlayer.transform.FindChild("SCORES").gameObject;
        MoneyUI_S1 = Scores.transform.FindChild("S1").gameObject;
        MoneyUI_S2 = Scores.transform.FindChild("S2").gameObject;
        MoneyUI_S3 = Scores.transform.FindChild("S3").gameObject;
        MoneyUI_S4 = Scores.transform.FindChild("S4").gameObject;
        MoneyUI_S5 = Scores.transform.FindChild("S5").gameObject;
        MoneyUI_S6 = Scores.transform.FindChild("S6").gameObject;
        MoneyUI_S7 = Scores.transform.FindChild("S7").gameObject;
        MoneyUI_S8 = Scores.transform.FindChild("S8").gameObject;
        MoneyUI_S9 = Scores.transform.FindChild("S9").gameObject;
        MoneyUI_S10 = Scores.transform.FindChild("S10").gameObject;


        // Sets the enter duration to zero and picks the fade shader, pushes color, properties and
        // shader settings to the effect, and then triggers the enter transition.
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.DurationEnter = 0f;
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionShaderEnter = Com.LuisPedroFonseca.ProCamera2D.TransitionsFXShaders.Fade;
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties();
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders();
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionEnter();

        // Sets the default visibility: only the tri-button area and the 1P prompt are on.
        // ViewCharMsgSelect below recomputes the prompts and marks from saved state.
        TriBtnArea.SetActive(true);
        MsgSelect1P.SetActive(true);
        MsgSelect2P.SetActive(false);
        MsgSelect1PAI.SetActive(false);
        MarkStartBtn.SetActive(false);
        MsgSelect1Boss1.SetActive(false);
        MsgSelect1Boss2.SetActive(false);
        MsgSelect1Boss3.SetActive(false);
        MsgSelect1Boss4.SetActive(false);

        MarkSelect1P.SetActive(false);
        MarkSelect2P.SetActive(false);
        MarkSelect1PAI.SetActive(false);
        MarkSelectBoss1.SetActive(false);
        MarkSelectBoss2.SetActive(false);
        MarkSelectBoss3.SetActive(false);
        MarkSelectBoss4.SetActive(false);

        DiamondBoss1.SetActive(false);
        DiamondBoss2.SetActive(false);
        DiamondBoss3.SetActive(false);
        DiamondBoss4.SetActive(false);

        UnLockWin.SetActive(false);

        mTextMesh = mTextMeshObj.GetComponent<tk2dTextMesh>();
        

        // refreshLock must run before any click, because OnClickChar decides between select and
        // unlock by reading the renderer flags that refreshLock sets.
        refreshLock(); 
        ViewCharMsgSelect();
    }


    /// <summary>
    /// Swaps the sprite to "score_txt_" followed by the digit. For example, 7 gives "score_txt_7".
    /// </summary>
    private void DispScoreSpr(GameObject o, int n)
    {

        tk2dSprite spr = o.GetComponent<tk2dSprite>();
        spr.SetSprite("score_txt_" + n.ToString());
    }

    /// <summary>
    /// Splits n into ten decimal digits, most significant first, with values at or above 1000000000
    /// capped to exactly that. For example, 1234567 gives S1 to S3 = 0, S4 = 1, S5 = 2 and so on up
    /// to S10 = 7. The cap makes S1 show 1 and every other digit 0.
    /// </summary>
    public void DispScoreMoney(int n)
    {
        if (n >= 1000000000)
        {
            n = 1000000000;
        }
        // Each step writes the quotient for one place value, then keeps only the remainder for the
        // lower places.
        DispScoreSpr(MoneyUI_S1, n / 1000000000);
        n = n % 1000000000;
        DispScoreSpr(MoneyUI_S2, n / 100000000);
        n = n % 100000000;
        DispScoreSpr(MoneyUI_S3, n / 10000000);
        n = n % 10000000;
        DispScoreSpr(MoneyUI_S4, n / 1000000);
        n = n % 1000000;
        DispScoreSpr(MoneyUI_S5, n / 100000);
        n = n % 100000;
        DispScoreSpr(MoneyUI_S6, n / 10000);
        n = n % 10000;
        DispScoreSpr(MoneyUI_S7, n / 1000);
        n = n % 1000;
        DispScoreSpr(MoneyUI_S8, n / 100);
        n = n % 100;
        DispScoreSpr(MoneyUI_S9, n / 10);
        DispScoreSpr(MoneyUI_S10, n % 10);
    }


    /// <summary>
    /// Works the same way as DispScoreSpr, but serves the unlock window's price digits.
    /// </summary>
    private void DispNumber(GameObject o, int n)
    {

        tk2dSprite spr = o.GetComponent<tk2dSprite>();
        spr.SetSprite("score_txt_" + n.ToString());
    }



    /// <summary>
    /// Uses the same ten-digit split and 1000000000 cap as DispScoreMoney, but writes into M1 to
    /// M10. For example, a price of 30000 lights M6 with 3 and leaves every other digit at 0.
    /// </summary>
    public void DispMoney(int n)
    {
        if (n >= 1000000000)
        {
            n = 1000000000;
        }
        DispNumber(MoneyUI_M1,      n / 1000000000           );
        n    = n % 1000000000;
        DispNumber(MoneyUI_M2,      n / 100000000  );
        n    = n % 100000000;
        DispNumber(MoneyUI_M3,      n / 10000000 );
        n    = n % 10000000;
        DispNumber(MoneyUI_M4,      n / 1000000  );
        n    = n % 1000000;
        DispNumber(MoneyUI_M5,      n / 100000 );
        n    = n % 100000;
        DispNumber(MoneyUI_M6,      n / 10000 );
        n    = n % 10000;
        DispNumber(MoneyUI_M7,      n / 1000 );
        n    = n % 1000;
        DispNumber(MoneyUI_M8,      n / 100 );
        n    = n % 100;
        DispNumber(MoneyUI_M9,      n / 10);
        DispNumber(MoneyUI_M10,     n % 10);

    }

    /// <summary>
    /// Only the show path reads sPerson, so hiding with an empty name is fine. Showing with a name
    /// shorter than seven characters would throw in Substring.
    /// </summary>
    private void ShowUnlockWin(bool bShow, int money = 0, string sPerson = "")
    {
        if(bShow == true)
        {
            // Drops the seven-character "person_" prefix. For example, "person_boo" becomes the
            // sprite "mecha_ui_boo".
            string sItemPath = "mecha_ui_" + sPerson.Substring(7);
            tk2dSprite lockChar = lock_char.GetComponent<tk2dSprite>();
            lockChar.SetSprite(sItemPath);
            DispMoney(money);
        }
        UnLockWin.SetActive(bShow);
    }
    /// <summary>
    /// Maps index 1 to 13 to the left or right cell object. Any other index returns LEFT_random,
    /// whichever side was asked for.
    /// </summary>
    private GameObject GetObjectChar(bool IsLeft, int n)
    {
        switch (n)
        {
            case 1: return IsLeft ? LEFT_kanu : RIGHT_kanu; 
            case 2: return IsLeft ? LEFT_zangbi : RIGHT_zangbi;
            case 3: return IsLeft ? LEFT_joun : RIGHT_joun;
            case 4: return IsLeft ? LEFT_japzol : RIGHT_japzol;
            case 5: return IsLeft ? LEFT_boo : RIGHT_boo;
            case 6: return IsLeft ? LEFT_bow : RIGHT_bow;
            case 7: return IsLeft ? LEFT_knife : RIGHT_knife;
            case 8: return IsLeft ? LEFT_catchman : RIGHT_catchman;
            case 9: return IsLeft ? LEFT_horse : RIGHT_horse;
            case 10: return IsLeft ? LEFT_seohwang : RIGHT_seohwang;
            case 11: return IsLeft ? LEFT_huger : RIGHT_huger;
            case 12: return IsLeft ? LEFT_hahudon : RIGHT_hahudon;
            case 13: return IsLeft ? LEFT_yupo : RIGHT_yupo;
            default: return LEFT_random;
        }
    }
    /// <summary>
    /// Turns a "person_" name into its cell through the 1 to 13 index. An unrecognised name,
    /// including "person_random", falls back to index 13.
    /// </summary>
    private GameObject GetObjectCharFromString(bool IsLeft, string name)
    {
        switch (name)
        {
            case "person_kanu": return GetObjectChar(IsLeft, 1);
            case "person_zangbi": return GetObjectChar(IsLeft, 2);
            case "person_joun": return GetObjectChar(IsLeft, 3);
            case "person_japzol": return GetObjectChar(IsLeft, 4);
            case "person_boo": return GetObjectChar(IsLeft, 5);
            case "person_bow": return GetObjectChar(IsLeft, 6);
            case "person_knife": return GetObjectChar(IsLeft, 7);
            case "person_catchman": return GetObjectChar(IsLeft, 8);
            case "person_horse": return GetObjectChar(IsLeft, 9);
            case "person_seohwang": return GetObjectChar(IsLeft, 10);
            case "person_huger": return GetObjectChar(IsLeft, 11);
            case "person_hahudon": return GetObjectChar(IsLeft, 12);
            case "person_yupo": return GetObjectChar(IsLeft, 13);

            default: return GetObjectChar(IsLeft, 13);
        }
    }

    /// <summary>
    /// A character counts as unlocked only when its saved lock_ field holds exactly its own name.
    /// Unknown names report false.
    /// </summary>
    private bool GetIsLock(string name)
    {
        switch (name)
        {
            case "person_kanu": return (SaveLoad.game.lock_kanu == name) ? true : false;
            case "person_zangbi": return (SaveLoad.game.lock_zangbi == name) ? true : false;
            case "person_joun": return (SaveLoad.game.lock_joun == name) ? true : false;
            case "person_japzol": return (SaveLoad.game.lock_japzol == name) ? true : false;
            case "person_boo": return (SaveLoad.game.lock_boo == name) ? true : false;
            case "person_bow": return (SaveLoad.game.lock_bow == name) ? true : false;
            case "person_knife": return (SaveLoad.game.lock_knife == name) ? true : false;
            case "person_catchman": return (SaveLoad.game.lock_catchman == name) ? true : false;
            case "person_horse": return (SaveLoad.game.lock_horse == name) ? true : false;
            case "person_seohwang": return (SaveLoad.game.lock_seohwang == name) ? true : false;
            case "person_huger": return (SaveLoad.game.lock_huger == name) ? true : false;
            case "person_hahudon": return (SaveLoad.game.lock_hahudon == name) ? true : false;
            case "person_yupo": return (SaveLoad.game.lock_yupo == name) ? true : false;
            default: return false;
        }
    }
    /// <summary>
    /// Marks a character unlocked by storing its name in its lock_ field, which is the value
    /// GetIsLock compares against. Unknown names change nothing.
    /// </summary>
    private void SetUnLock(string name)
    {
        switch (name)
        {
            case "person_kanu": SaveLoad.game.lock_kanu = name; break;
            case "person_zangbi": SaveLoad.game.lock_zangbi = name; break;
            case "person_joun": SaveLoad.game.lock_joun = name; break;
            case "person_japzol": SaveLoad.game.lock_japzol = name; break;
            case "person_boo": SaveLoad.game.lock_boo = name; break;
            case "person_bow": SaveLoad.game.lock_bow = name; break;
            case "person_knife": SaveLoad.game.lock_knife = name; break;
            case "person_catchman": SaveLoad.game.lock_catchman = name; break;
            case "person_horse": SaveLoad.game.lock_horse = name; break;
            case "person_seohwang": SaveLoad.game.lock_seohwang = name; break;
            case "person_huger": SaveLoad.game.lock_huger = name; break;
            case "person_hahudon": SaveLoad.game.lock_hahudon = name; break;
            case "person_yupo": SaveLoad.game.lock_yupo = name; break;
        }
    }
   
    /// <summary>
    /// Index-to-name table shared by refreshLock. Anything outside 1 to 13 yields an empty string.
    /// </summary>
    private string GetListPerson(int n)
    {
        switch (n)
        {
            case 1: return "person_kanu";
            case 2: return "person_zangbi";
            case 3: return "person_joun";
            case 4: return "person_japzol";
            case 5: return "person_boo";
            case 6: return "person_bow";
            case 7: return "person_knife";
            case 8: return "person_catchman";
            case 9: return "person_horse";
            case 10: return "person_seohwang";
            case 11: return "person_huger";
            case 12: return "person_hahudon";
            case 13: return "person_yupo";
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Reverse of the int overload, returning 0 for an unknown name. The result feeds
    /// GetListPersonMoney.
    /// </summary>
    private int GetListPerson(string sPerson)
    {
        switch (sPerson)
        {
            case "person_kanu": return 1;
            case "person_zangbi": return 2;
            case "person_joun": return 3;
            case "person_japzol": return 4;
            case "person_boo": return 5;
            case "person_bow": return 6;
            case "person_knife": return 7;
            case "person_catchman": return 8;
            case "person_horse": return 9;
            case "person_seohwang": return 10;
            case "person_huger": return 11;
            case "person_hahudon": return 12;
            case "person_yupo": return 13;
            default: return 0;
        }
    }
    /// <summary>
    /// Unlock price by index. Indices 4 to 8 cost 10000, 9 costs 30000, 10 to 12 cost 50000 and 13
    /// costs 100000. Every other index, including 1 to 3 and 0, gets 100000000.
    /// </summary>
    private int GetListPersonMoney(int n)
    {
        switch (n)
        {
            case 4: return 10000;
            case 5: return 10000;
            case 6: return 10000;
            case 7: return 10000;
            case 8: return 10000;
            case 9: return 30000;
            case 10: return 50000;
            case 11: return 50000;
            case 12: return 50000;
            case 13: return 100000;
            default: return 100000000;
        }
    }


    /// <summary>
    /// Walks indices 1 to 13 and sets both side cells' renderers to the saved unlock state, then
    /// redraws the player's money. The random cells are left untouched.
    /// </summary>
    private void refreshLock()
    {
        // n runs from 0 to 12, so n + 1 covers exactly the 1 to 13 range the lookup tables accept.
        for (int n = 0; n < 13; n++)
        {
            string person = GetListPerson(n + 1);

            {
                //left
                GameObject leftLockObj = GetObjectCharFromString(true, person);
                MeshRenderer lockRendererLeft = leftLockObj.GetComponent<MeshRenderer>();
                lockRendererLeft.enabled = GetIsLock(person);


                //RIGHT
                GameObject RightLockObj = GetObjectCharFromString(false, person);
                MeshRenderer lockRendererRight = RightLockObj.GetComponent<MeshRenderer>();
                lockRendererRight.enabled = GetIsLock(person);
            }
        }



        // Runs after each unlock purchase too, so the displayed money reflects the deducted price.
        DispScoreMoney(SaveLoad.game.gameMoney);
    }

    private void OnClickStartGame()
    {
        // Player 2 is made AI exactly when PlayerSelectMode is 1, overriding any earlier
        // IsPlayer2AI value. It is saved before the scene change so scene 5 reads it.
        SaveLoad.game.GameMode = GAMEMODE.GM_HEROINE;
        if (SaveLoad.game.PlayerSelectMode == 1)
        {
            SaveLoad.game.IsPlayer2AI = true;
        }
        else
        {
            SaveLoad.game.IsPlayer2AI = false;
        }

        SaveLoad.Save();

        SceneManager.LoadScene(5);
    }
    /// <summary>
    /// Blinks ClickToStart by writing the toggle and then flipping it, and reschedules itself every
    /// 0.5 seconds through Invoke. The reschedule happens even while the area is inactive, so the
    /// loop keeps running once started.
    /// </summary>
    void InvokeClickToStart()
    {
        if (ClickToStartArea.activeSelf == true)
        {
            ClickToStart.SetActive(ToggleClickToStart);
            ToggleClickToStart = !ToggleClickToStart;
        }
        Invoke("InvokeClickToStart", 0.5f);
    }
    /// <summary>
    /// Saves the current state and returns to scene 0. Update also reaches this on Escape.
    /// </summary>
    private void OnClickTri()
    {
        SaveLoad.game.GameMode = GAMEMODE.GM_HEROINE;
        SaveLoad.Save();

        SceneManager.LoadScene(0);

    }


    /// <summary>
    /// Gathers the two player picks and four boss picks and reports a conflict in either of two
    /// cases. The first is any two slots sharing one of the seven listed names, players included.
    /// The second is two boss slots (index 2 and up) sharing any non-empty name. For example,
    /// Player1Char and Boss1Char both "person_kanu" return true, while Player1Char and Player2Char
    /// both "person_boo" return false.
    /// </summary>
    bool DupCheck()
    {
        string[] arrPerson = new string[6];
        arrPerson[0] = SaveLoad.game.Player1Char;
        arrPerson[1] = SaveLoad.game.Player2Char;
        arrPerson[2] = SaveLoad.game.Boss1Char;
        arrPerson[3] = SaveLoad.game.Boss2Char;
        arrPerson[4] = SaveLoad.game.Boss3Char;
        arrPerson[5] = SaveLoad.game.Boss4Char;

        for (int j = 0; j < 6; j++)
        {
            for (int k = 0; k < 6; k++)
            {
                if (j != k)
                {
                    if (arrPerson[j] == arrPerson[k])
                    {
                        // Only these seven names are barred from appearing twice across all six
                        // slots.
                        if (arrPerson[j] == "person_kanu" ||
                            arrPerson[j] == "person_zangbi" ||
                            arrPerson[j] == "person_joun" ||
                            arrPerson[j] == "person_seohwang" ||
                            arrPerson[j] == "person_huger" ||
                            arrPerson[j] == "person_hahudon" ||
                            arrPerson[j] == "person_yupo")
                        {
                            Debug.Log("보스 중복 " + j.ToString() + " " + k.ToString());
                            return true;
                        }
                    }
                    // For boss slots only, any repeated non-empty name counts. Empty boss slots
                    // never conflict with each other.
                    if (arrPerson[j] == arrPerson[k] && j >= 2 && k >= 2 && arrPerson[j] != string.Empty)
                    {
                        Debug.Log("보스 중복 " + j.ToString() + " " + k.ToString());
                        return true;
                    }

                }
            }
        }

        return false;
    }
    /// <summary>
    /// Either branch stores charName, so a left-side pick always replaces the previous Player1Char.
    /// </summary>
    private void SelectCheck(string charName)
    {
        if (SaveLoad.game.Player1Char == string.Empty)
        {
            SaveLoad.game.Player1Char = charName;
        }
        else
        {
            SaveLoad.game.Player1Char = charName;
        }
    }

    /// <summary>
    /// Right-side counterpart: a new pick always overwrites Player2Char.
    /// </summary>
    private void SelectCheck2(string charName)
    {
        if (SaveLoad.game.Player2Char == string.Empty)
        {
            SaveLoad.game.Player2Char = charName;
        }
        else
        {
            SaveLoad.game.Player2Char = charName;
        }
    }

    /// <summary>
    /// Places a mark on a grid of cells 21 units apart starting at x = 18, with row y values 182,
    /// 161 and 140. PLAYER2 and BOSS1 both read Player2Char and shift right by 240. For example,
    /// Player2 on "person_horse" lands at (240 + 18 + 5·21, 161) = (363, 161). An empty or unknown
    /// name leaves the mark where it was.
    /// </summary>
    private void VisibleMark(string playerType, GameObject markObj)
    {
        string currName = string.Empty;
        int xShift = 0;
        if (playerType == "PLAYER1")
        {
            currName = SaveLoad.game.Player1Char;
        }
        else if (playerType == "PLAYER2")
        {
            xShift = 240;
            currName = SaveLoad.game.Player2Char;
        }
        else if (playerType == "BOSS1")
        {
            xShift = 240;
            currName = SaveLoad.game.Player2Char;
        }


        // Top row at y = 182 holds three cells, the middle row at 161 holds six, and the bottom
        // row at 140 holds four, matching the 1 to 13 order.
        if (currName == "person_kanu")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18, 182);
        }
        else if (currName == "person_zangbi")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18 + 21, 182);
        }
        else if (currName == "person_joun")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18 + 21 + 21, 182);
        }
        else if (currName == "person_japzol")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18, 161);
        }
        else if (currName == "person_boo")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18 + 21, 161);
        }
        else if (currName == "person_bow")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18 + 21 + 21, 161);
        }
        else if (currName == "person_knife")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18 + 21 + 21 + 21, 161);
        }
        else if (currName == "person_catchman")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18 + 21 + 21 + 21 + 21, 161);
        }
        else if (currName == "person_horse")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18 + 21 + 21 + 21 + 21 + 21, 161);
        }
        else if (currName == "person_seohwang")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18, 140);
        }
        else if (currName == "person_huger")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18 + 21, 140);
        }
        else if (currName == "person_hahudon")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18 + 21 + 21, 140);
        }
        else if (currName == "person_yupo")
        {
            markObj.transform.localPosition = new Vector3(xShift + 18 + 21 + 21 + 21, 140);
        }
    }

    /// <summary>
    /// Recomputes every prompt and mark from Player1Char, Player2Char, PlayerSelectMode and
    /// IsPlayer2AI. It first hides them, so calling it repeatedly after each pick is safe.
    /// </summary>
    private void ViewCharMsgSelect()
    {
        bool Player1Ok = false;
        bool Player2Ok = false;

        MsgSelect1P.SetActive(false);
        MsgSelect2P.SetActive(false);
        MsgSelect1PAI.SetActive(false);
        MarkStartBtn.SetActive(false);

        // An empty Player1Char is the only case that shows the 1P prompt. The second-slot prompts
        // below also wait for Player1Ok.
        if (SaveLoad.game.Player1Char == string.Empty)
        {
            Debug.Log("1P골라라");
            MsgSelect1P.SetActive(true);
        }
        else
        {
            Player1Ok = true;
        }
        {
            MarkSelect1P.SetActive(false);
            MarkSelect2P.SetActive(false);
            MarkSelect1PAI.SetActive(false);
            if (SaveLoad.game.Player1Char != string.Empty)
            {
                Debug.Log("마크 1P");
                MarkSelect1P.SetActive(true);
                VisibleMark("PLAYER1", MarkSelect1P);
            }
        }
        /////////////////////////// select 2
        MsgSelect1Boss1.SetActive(false);
        MsgSelect1Boss2.SetActive(false);
        MsgSelect1Boss3.SetActive(false);
        MsgSelect1Boss4.SetActive(false);

        {

            // The boss marks and diamonds are always hidden here. Only MarkSelectBoss1 can be
            // re-shown below, and only in mode 1.
            MarkSelectBoss1.SetActive(false);
            MarkSelectBoss2.SetActive(false);
            MarkSelectBoss3.SetActive(false);
            MarkSelectBoss4.SetActive(false);

            DiamondBoss1.SetActive(false);
            DiamondBoss2.SetActive(false);
            DiamondBoss3.SetActive(false);
            DiamondBoss4.SetActive(false);

            if (Player1Ok)
            {
                // With player 1 chosen and player 2 empty, the prompt depends on mode. Mode 1 asks
                // for Boss1, otherwise IsPlayer2AI asks for the AI, and any other case asks for
                // 2P.
                if (SaveLoad.game.Player2Char == string.Empty)
                {
                    if (SaveLoad.game.PlayerSelectMode == 1) // 보스일 때.
                    {

                        MsgSelect1Boss1.SetActive(true);
                        Debug.Log("BOSS 골라라");

                    }
                    else if (SaveLoad.game.IsPlayer2AI)
                    {
                        MsgSelect1PAI.SetActive(true);
                        Debug.Log("AI 골라라");
                    }
                    else
                    {
                        Debug.Log("2P골라라");
                        MsgSelect2P.SetActive(true);
                    }
                }
                else
                {
                    Player2Ok = true;
                }
            }
        }


        // The second-slot mark follows Player2Char alone, so it can show even while Player1Char is
        // still empty.
        if (SaveLoad.game.Player2Char != string.Empty)
        {

            if (SaveLoad.game.PlayerSelectMode == 1)
            {

                Debug.Log("보스 2AI");
                MarkSelectBoss1.SetActive(true);
                VisibleMark("BOSS1", MarkSelectBoss1);
            }
            else if (SaveLoad.game.IsPlayer2AI == true)
            {
                Debug.Log("마크 2AI");
                MarkSelect1PAI.SetActive(true);
                VisibleMark("PLAYER2", MarkSelect1PAI);
            }
            else
            {
                Debug.Log("마크 2P");
                MarkSelect2P.SetActive(true);
                VisibleMark("PLAYER2", MarkSelect2P);
            }

        }

        // Player2Ok is only ever set when Player1Ok is true, so the start mark needs both slots
        // filled.
        if (Player1Ok && Player2Ok)
        {
            Debug.Log("스타트 해라");
            MarkStartBtn.SetActive(true);
        }


    }

    /// <summary>
    /// Uses the same save-and-load path as OnClickStartGame: mode 1 forces an AI player 2, and the
    /// state is saved before scene 5 loads.
    /// </summary>
    private void StartToGame()
    {
        SaveLoad.game.GameMode = GAMEMODE.GM_HEROINE;
        if (SaveLoad.game.PlayerSelectMode == 1)
        {
            SaveLoad.game.IsPlayer2AI = true;
        }
        else
        {
            SaveLoad.game.IsPlayer2AI = false;
        }

        SaveLoad.Save();

        SceneManager.LoadScene(5);
    }

    /// <summary>
    /// The money test is strict, so holding exactly the price does not buy. With 10000 and a price
    /// of 10000, nothing changes. The window closes whether or not the purchase happened.
    /// </summary>
    private void OnClickLockYes()
    {
        ///잠김을 푼다. 
        if (SaveLoad.game.gameMoney > mUnlockPrice)
        {
            // The deduction, the unlock, the save and the redraw happen in this order, so the
            // saved file and the renderer flags both include the new unlock.
            SaveLoad.game.gameMoney -= mUnlockPrice;
            SetUnLock(mUnlockPerson);
            SaveLoad.Save();
            refreshLock();
        }

        ShowUnlockWin(false, 0, string.Empty);
    }

    private void OnClickLockNo()
    {
        ShowUnlockWin(false, 0, string.Empty);
    }
    /// <summary>
    /// A click is dropped while the unlock window is open, and "person_random" is always dropped.
    /// Otherwise the cell's renderer decides: enabled selects the character, and disabled opens the
    /// unlock window at its price. For example, a locked "person_horse" maps to index 9 and offers
    /// 30000.
    /// </summary>
    private void OnClickChar(bool IsLeft, string sPerson)
    {
        if (UnLockWin.activeSelf == true)
        {
            return;
        }
        if (sPerson == "person_random")
        {
            return;
        }
        else
        {
            GameObject lockObj = GetObjectCharFromString(IsLeft, sPerson);
            MeshRenderer lockRenderer = lockObj.GetComponent<MeshRenderer>();
            if (lockRenderer.enabled == true)
            {
                // The left grid fills Player1Char and the right grid fills Player2Char.
                if (IsLeft)
                {
                    SelectCheck(sPerson);
                }
                else
                {
                    SelectCheck2(sPerson);
                }

                ViewCharMsgSelect();
            }
            else
            {
                int Num = GetListPerson(sPerson);
                int Money = GetListPersonMoney(Num);
                // Kept in fields so OnClickLockYes can charge and unlock the same character after
                // the window is confirmed.
                mUnlockPerson = sPerson;
                mUnlockPrice = Money;
                ShowUnlockWin(true, Money, sPerson);
            }
        }


    }
    /// <summary>
    /// Each left-cell handler passes its fixed name with IsLeft true. All real work happens in
    /// OnClickChar.
    /// </summary>
    private void OnClickLeftkanu()
    {
        OnClickChar(true, "person_kanu");
    }
    private void OnClickLeftzangbi()
    {
        OnClickChar(true, "person_zangbi");
    }
    private void OnClickLeftjoun()
    {
        OnClickChar(true, "person_joun");
    }

    private void OnClickLeftjapzol()
    {
        OnClickChar(true, "person_japzol");
    }
    private void OnClickLeftboo()
    {
        OnClickChar(true, "person_boo");
    }
    private void OnClickLeftbow()
    {
        OnClickChar(true, "person_bow");
    }
    private void OnClickLeftknife()
    {
        OnClickChar(true, "person_knife");
    }
    private void OnClickLeftcatchman()
    {
        OnClickChar(true, "person_catchman");
    }
    private void OnClickLefthorse()
    {
        OnClickChar(true, "person_horse");
    }
    private void OnClickLeftseohwang()
    {
        OnClickChar(true, "person_seohwang");
    }
    private void OnClickLefthuger()
    {
        OnClickChar(true, "person_huger");
    }

    private void OnClickLefthahudon()
    {
        OnClickChar(true, "person_hahudon");
    }
    private void OnClickLeftyupo()
    {
        OnClickChar(true, "person_yupo");
    }
    private void OnClickLeftrandom()
    {
        OnClickChar(true, "person_random");
    }
    /// <summary>
    /// Right-cell handlers pass their fixed name with IsLeft false, which routes picks into
    /// Player2Char.
    /// </summary>
    private void OnClickRightkanu()
    {
        OnClickChar(false, "person_kanu");
    }
    private void OnClickRightzangbi()
    {
        OnClickChar(false, "person_zangbi");
    }
    private void OnClickRightjoun()
    {
        OnClickChar(false, "person_joun");
    }

    private void OnClickRightjapzol()
    {
        OnClickChar(false, "person_japzol");
    }
    private void OnClickRightboo()
    {
        OnClickChar(false, "person_boo");
    }
    private void OnClickRightbow()
    {
        OnClickChar(false, "person_bow");
    }
    private void OnClickRightknife()
    {
        OnClickChar(false, "person_knife");
    }
    private void OnClickRightcatchman()
    {
        OnClickChar(false, "person_catchman");
    }
    private void OnClickRighthorse()
    {
        OnClickChar(false, "person_horse");
    }
    private void OnClickRightseohwang()
    {
        OnClickChar(false, "person_seohwang");
    }
    private void OnClickRighthuger()
    {
        OnClickChar(false, "person_huger");
    }

    private void OnClickRighthahudon()
    {
        OnClickChar(false, "person_hahudon");
    }
    private void OnClickRightyupo()
    {
        OnClickChar(false, "person_yupo");
    }
    private void OnClickRightrandom()
    {
        OnClickChar(false, "person_random");
    }
    // Update is called once per frame
    void Update()
    {
        // Escape takes the same save-and-return path as the tri button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickTri();
        }
    }
}
