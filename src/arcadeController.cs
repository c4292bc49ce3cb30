/*
 * Runs a character-select screen. Start loads the saved game, resets the player choices, finds the
 * child objects under baseSprParent, fades the camera in and slides three character sprites in
 * from the left. The three OnClickPlayerSel handlers change the choices in SaveLoad.game through
 * SelectCheck, then ViewCharMsgSelect redraws the prompts and marks from that state.
 * OnClickStartGame locks selection, and 1.5 seconds later StartToGame fills the boss slots, saves
 * and loads scene 5; Escape instead saves and loads scene 0.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.SceneManagement;

public class arcadeController : MonoBehaviour
{
    /// <summary>
    /// Set only by OnClickStartGame and never cleared here, so once the start is pressed the select
    /// handlers ignore every later click.
    /// </summary>
    private bool Is_GoingGame;
    public GameObject mTextMeshObj;
    private tk2dTextMesh mTextMesh;
    public GameObject baseSprParent;
    private GameObject SelectPlayer;
    private GameObject kanuSelect;
    private GameObject zangbiSelect;
    private GameObject jounSelect;
    private GameObject MsgSelect1P;
    private GameObject MsgSelect2P;
    private GameObject MsgSelect1PAI;
    private GameObject MarkStartBtn;
    private GameObject MarkSelect1P;
    private GameObject MarkSelect2P;
    private GameObject MarkSelect1PAI;
    private GameObject TriBtnArea;
    private GameObject ClickToStartArea;
    private GameObject ClickToStart;

    /// <summary>
    /// Resting local positions of the three sprites, captured in Start before InitCharPos shifts
    /// them; the slide-in always ends at these.
    /// </summary>
    private Vector3 kanuPos;
    private Vector3 zangbiPos;
    private Vector3 jounPos;
    private tk2dSpriteAnimator kanuAni;
    private tk2dSpriteAnimator zangbiAni;
    private tk2dSpriteAnimator jounAni;
    private bool ToggleClickToStart;
    /// <summary>
    /// bOldCharMoving remembers the flag from the last InitCharPos call, so animations and
    /// activation change only when the flag flips.
    /// </summary>
    private bool bCharMoving;
    private bool bOldCharMoving;
    /// <summary>
    /// Distance still left between each sprite and its resting x; FixedUpdate counts it down from
    /// 100.
    /// </summary>
    private float nCharPosLeft;

    private void Start()
    {
        // Ensures SaveLoad.game exists before Load and before the fields below are written to it.
        if (SaveLoad.game == null)
        {
            SaveLoad.game = new Game();
            Debug.Log("널1" + SaveLoad.game.gameMoney);
        }

        SaveLoad.Load();

        Debug.Log("MONEY:" + SaveLoad.game.gameMoney);

        // Each time this scene starts, Player 1 is reset to kanu and Player 2 is cleared, whatever
        // was loaded.
        SaveLoad.game.Player1Char = "person_kanu";
        SaveLoad.game.Player2Char = string.Empty;
        SelectPlayer = baseSprParent.transform.FindChild("SelectPlayer").gameObject;
        TriBtnArea = baseSprParent.transform.FindChild("TriBtnArea").gameObject;

        kanuSelect = SelectPlayer.transform.FindChild("kanuSelect").gameObject;
        zangbiSelect = SelectPlayer.transform.FindChild("zangbiSelect").gameObject;
        jounSelect = SelectPlayer.transform.FindChild("jounSelect").gameObject;

        kanuAni = kanuSelect.GetComponent<tk2dSpriteAnimator>();
        zangbiAni = zangbiSelect.GetComponent<tk2dSpriteAnimator>();
        jounAni = jounSelect.GetComponent<tk2dSpriteAnimator>();

        MsgSelect1P = SelectPlayer.transform.FindChild("MsgSelect1P").gameObject;
        MsgSelect2P = SelectPlayer.transform.FindChild("MsgSelect2P").gameObject;
        MsgSelect1PAI = SelectPlayer.transform.FindChild("MsgSelect1PAI").gameObject;
        MarkStartBtn = SelectPlayer.transform.FindChild("MarkStartBtn").gameObject;
        MarkSelect1P = SelectPlayer.transform.FindChild("MarkSelect1P").gameObject;
        MarkSelect2P = SelectPlayer.transform.FindChild("MarkSelect2P").gameObject;
        MarkSelect1PAI = SelectPlayer.transform.FindChild("MarkSelect1PAI").gameObject;

        // Duration and shader are set first so the Update calls and TransitionEnter below use
        // them.
        ProCamera2DTransitionsFX.Instance.DurationEnter = 0f;

        ProCamera2DTransitionsFX.Instance.TransitionShaderEnter = TransitionsFXShaders.Fade;
        ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
        ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties();
        ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders();
        ProCamera2DTransitionsFX.Instance.TransitionEnter();

        // Everything starts hidden; ViewCharMsgSelect turns the right prompt and marks back on.
        TriBtnArea.SetActive(false);
        MsgSelect1P.SetActive(false);
        MsgSelect2P.SetActive(false);
        MsgSelect1PAI.SetActive(false);
        MarkStartBtn.SetActive(false);
        MarkSelect1P.SetActive(false);
        MarkSelect2P.SetActive(false);
        MarkSelect1PAI.SetActive(false);

        // Must run before InitCharPos(true), which moves the sprites 100 units left; captured
        // afterwards, the rest positions would include that offset.
        this.kanuPos = this.kanuSelect.transform.localPosition;
        this.zangbiPos = this.zangbiSelect.transform.localPosition;
        this.jounPos = this.jounSelect.transform.localPosition;

        mTextMesh = mTextMeshObj.GetComponent<tk2dTextMesh>();

        InitCharPos(true);

        // With the defaults from above in mode 1, this shows the start mark and puts the 1P mark
        // at x 78 over kanu.
        ViewCharMsgSelect(true);
    }

    /// <summary>
    /// Flips the blink state after applying it, so the label alternates shown and hidden, and
    /// reschedules itself every 0.5 seconds even while the area is inactive.
    /// </summary>
    private void InvokeClickToStart()
    {
        if (ClickToStartArea.activeSelf)
        {
            ClickToStart.SetActive(ToggleClickToStart);
            ToggleClickToStart = !ToggleClickToStart;
        }

        Invoke("InvokeClickToStart", 0.5f);
    }

    /// <summary>
    /// Also reached through Escape in Update; saves GameMode 1 before leaving for scene 0.
    /// </summary>
    private void OnClickTri()
    {
        SaveLoad.game.GameMode = 1;
        SaveLoad.Save();

        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// With true, puts each sprite 100 units left of its rest position for FixedUpdate to slide
    /// back. Walk animations and SetActive run only when the flag differs from the previous call:
    /// the first true call plays the walks and activates the sprites, and a later false call
    /// deactivates them.
    /// </summary>
    private void InitCharPos(bool bEnable)
    {
        if (bEnable)
        {
            this.nCharPosLeft = 100f;
            this.kanuSelect.transform.localPosition = new Vector3(this.kanuPos.x - this.nCharPosLeft, this.kanuPos.y, this.kanuPos.z);
            this.zangbiSelect.transform.localPosition = new Vector3(this.zangbiPos.x - this.nCharPosLeft, this.zangbiPos.y, this.zangbiPos.z);
            this.jounSelect.transform.localPosition = new Vector3(this.jounPos.x - this.nCharPosLeft, this.jounPos.y, this.jounPos.z);
        }

        // FixedUpdate clears bCharMoving without touching bOldCharMoving, so a later
        // InitCharPos(true) sees no change and does not replay the walk animations.
        this.bCharMoving = bEnable;

        if (this.bOldCharMoving != this.bCharMoving)
        {
            if (this.bCharMoving)
            {
                kanuAni.Play("kanuWalk");
                zangbiAni.Play("zangbiWalk");
                jounAni.Play("jounWalk");
            }

            this.kanuSelect.SetActive(bEnable);
            this.zangbiSelect.SetActive(bEnable);
            this.jounSelect.SetActive(bEnable);
        }

        this.bOldCharMoving = this.bCharMoving;
    }

    /// <summary>
    /// In mode 1 the clicked name always becomes Player 1 and Player 2 is cleared. In other modes,
    /// an unpicked name fills the first empty slot, Player 1 first, and is ignored if both are
    /// full. A picked name clears its own slot, so one character never fills both. Example: P1
    /// kanu, P2 empty; clicking zangbi sets P2 zangbi, and clicking kanu then empties P1.
    /// </summary>
    private void SelectCheck(string charName)
    {
        if (SaveLoad.game.PlayerSelectMode == 1)
        {
            SaveLoad.game.Player2Char = string.Empty;

            if (SaveLoad.game.Player1Char == string.Empty)
                SaveLoad.game.Player1Char = charName;
            else
                SaveLoad.game.Player1Char = charName;
        }
        else
        {
            if (SaveLoad.game.Player1Char != charName &&
                SaveLoad.game.Player2Char != charName)
            {
                if (SaveLoad.game.Player1Char == string.Empty)
                    SaveLoad.game.Player1Char = charName;
                else if (SaveLoad.game.Player2Char == string.Empty)
                    SaveLoad.game.Player2Char = charName;
            }
            else if (SaveLoad.game.Player1Char == charName)
                SaveLoad.game.Player1Char = string.Empty;
            else if (SaveLoad.game.Player2Char == charName)
                SaveLoad.game.Player2Char = string.Empty;
        }
    }

    private void OnClickPlayerSel1()
    {
        // Ignores clicks during the 1.5 second delay before the scene change.
        if (Is_GoingGame)
            return;

        SelectCheck("person_kanu");

        ViewCharMsgSelect(true);
    }

    private void OnClickPlayerSel2()
    {
        if (Is_GoingGame)
            return;

        SelectCheck("person_zangbi");

        ViewCharMsgSelect(true);
    }

    private void OnClickPlayerSel3()
    {
        if (Is_GoingGame)
            return;

        SelectCheck("person_joun");

        ViewCharMsgSelect(true);
    }

    /// <summary>
    /// Hides all prompts, then shows one of them or the start mark. Mode 1 shows the 1P prompt
    /// until Player 1 is set. Other modes show start when both slots are filled. With only Player 1
    /// set, they show the AI or 2P prompt, depending on IsPlayer2AI. Otherwise, including when only
    /// Player 2 is set, they show the 1P prompt.
    /// </summary>
    private void ViewCharMsgSelect(bool bEnable)
    {
        this.TriBtnArea.SetActive(true);

        this.MsgSelect1P.SetActive(false);
        this.MsgSelect2P.SetActive(false);
        this.MsgSelect1PAI.SetActive(false);
        this.MarkStartBtn.SetActive(false);

        if (SaveLoad.game.PlayerSelectMode == 1)
        {
            if (SaveLoad.game.Player1Char == string.Empty)
                this.MsgSelect1P.SetActive(true);
            else
                this.MarkStartBtn.SetActive(true);
        }
        else
        {
            if (SaveLoad.game.Player1Char != string.Empty &&
                SaveLoad.game.Player2Char != string.Empty)
                this.MarkStartBtn.SetActive(true);
            else if (SaveLoad.game.Player1Char != string.Empty &&
                     SaveLoad.game.Player2Char == string.Empty)
            {
                if (SaveLoad.game.IsPlayer2AI)
                    this.MsgSelect1PAI.SetActive(true);
                else
                    this.MsgSelect2P.SetActive(true);
            }
            else
                this.MsgSelect1P.SetActive(true);
        }

        // Marks sit at y 187 over the chosen character: x 78 for kanu, 220 for zangbi, 350 for
        // joun. An unknown or empty name leaves its mark hidden.
        this.MarkSelect1P.SetActive(false);
        this.MarkSelect2P.SetActive(false);
        this.MarkSelect1PAI.SetActive(false);

        if (SaveLoad.game.Player1Char == "person_kanu")
        {
            this.MarkSelect1P.SetActive(true);
            this.MarkSelect1P.transform.localPosition = new Vector3(78f, 187f);
        }
        else if (SaveLoad.game.Player1Char == "person_zangbi")
        {
            this.MarkSelect1P.SetActive(true);
            this.MarkSelect1P.transform.localPosition = new Vector3(220f, 187f);
        }
        else if (SaveLoad.game.Player1Char == "person_joun")
        {
            this.MarkSelect1P.SetActive(true);
            this.MarkSelect1P.transform.localPosition = new Vector3(350f, 187f);
        }

        // When IsPlayer2AI is set, Player 2 is shown with the AI mark instead of the 2P mark.
        if (SaveLoad.game.Player2Char == "person_kanu")
        {
            if (SaveLoad.game.IsPlayer2AI)
            {
                this.MarkSelect1PAI.SetActive(true);
                this.MarkSelect1PAI.transform.localPosition = new Vector3(78f, 187f);
            }
            else
            {
                this.MarkSelect2P.SetActive(true);
                this.MarkSelect2P.transform.localPosition = new Vector3(78f, 187f);
            }
        }
        else if (SaveLoad.game.Player2Char == "person_zangbi")
        {
            if (SaveLoad.game.IsPlayer2AI)
            {
                this.MarkSelect1PAI.SetActive(true);
                this.MarkSelect1PAI.transform.localPosition = new Vector3(220f, 187f);
            }
            else
            {
                this.MarkSelect2P.SetActive(true);
                this.MarkSelect2P.transform.localPosition = new Vector3(220f, 187f);
            }
        }
        else if (SaveLoad.game.Player2Char == "person_joun")
        {
            if (SaveLoad.game.IsPlayer2AI)
            {
                this.MarkSelect1PAI.SetActive(true);
                this.MarkSelect1PAI.transform.localPosition = new Vector3(350f, 187f);
            }
            else
            {
                this.MarkSelect2P.SetActive(true);
                this.MarkSelect2P.transform.localPosition = new Vector3(350f, 187f);
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke from OnClickStartGame, so renaming it breaks the start. It
    /// saves the boss slots and GameMode before loading scene 5, so that scene can read them.
    /// </summary>
    private void StartToGame()
    {
        Debug.Log("넥스트로드" + SaveLoad.game.Player1Char + "(AI:" + SaveLoad.game.IsPlayer1AI + ") " + SaveLoad.game.Player2Char + "(AI:" + SaveLoad.game.IsPlayer2AI + ")");

        SaveLoad.game.Boss1Char = "person_seohwang";
        SaveLoad.game.Boss2Char = "person_huger";
        SaveLoad.game.Boss3Char = "person_hahudon";
        SaveLoad.game.Boss4Char = "person_yupo";
        SaveLoad.game.GameMode = 1;
        SaveLoad.Save();

        SceneManager.LoadScene(5);
    }

    /// <summary>
    /// Does not check that the selection is complete. It only plays the select animation for each
    /// chosen character and schedules StartToGame.
    /// </summary>
    private void OnClickStartGame()
    {
        Is_GoingGame = true;

        if (SaveLoad.game.Player1Char == "person_kanu" ||
            SaveLoad.game.Player2Char == "person_kanu")
        {
            kanuAni.Play("kanuSelect");
        }

        if (SaveLoad.game.Player1Char == "person_zangbi" ||
            SaveLoad.game.Player2Char == "person_zangbi")
        {
            zangbiAni.Play("zangbiSelect");
        }

        if (SaveLoad.game.Player1Char == "person_joun" ||
            SaveLoad.game.Player2Char == "person_joun")
        {
            jounAni.Play("jounSelect");
        }

        Invoke("StartToGame", 1.5f);
    }

    /// <summary>
    /// Makes the same boss and mode writes as StartToGame without the log; nothing in this class
    /// calls it.
    /// </summary>
    private void goNext()
    {
        SaveLoad.game.Boss1Char = "person_seohwang";
        SaveLoad.game.Boss2Char = "person_huger";
        SaveLoad.game.Boss3Char = "person_hahudon";
        SaveLoad.game.Boss4Char = "person_yupo";
        SaveLoad.game.GameMode = 1;

        SaveLoad.Save();

        SceneManager.LoadScene(5);
    }

    /// <summary>
    /// The offset drops by 100 per second, so the slide from 100 takes about one second. Once it is
    /// zero or below, the sprites switch to standing animations and movement stops.
    /// </summary>
    private void FixedUpdate()
    {
        if (bCharMoving)
        {
            if (this.nCharPosLeft > 0f)
            {
                this.nCharPosLeft -= 100f * Time.deltaTime;
                this.kanuSelect.transform.localPosition = new Vector3(this.kanuPos.x - this.nCharPosLeft, this.kanuPos.y, this.kanuPos.z);
                this.zangbiSelect.transform.localPosition = new Vector3(this.zangbiPos.x - this.nCharPosLeft, this.zangbiPos.y, this.zangbiPos.z);
                this.jounSelect.transform.localPosition = new Vector3(this.jounPos.x - this.nCharPosLeft, this.jounPos.y, this.jounPos.z);
            }
            else
            {
                kanuAni.Play("kanuStand");
                zangbiAni.Play("zangbiStand");
                jounAni.Play("jounStand");
                this.nCharPosLeft = 0f;
                this.bCharMoving = false;
            }
        }
    }

    private void Update()
    {
        // Checked every frame, so Escape leaves the screen even after the start was pressed.
        if (Input.GetKeyDown(KeyCode.Escape))
            OnClickTri();
    }
}
