/*
 * Runs the title screen: a timed logo and caution sequence, then mode and player-count selection,
 * recording choices in a shared save object before loading the next scene. Start creates
 * SaveLoad.game if needed, loads any save file over it, caches child objects, then schedules
 * SceneStep, which reschedules itself through Invoke while advancing step. The step field doubles
 * as the back-navigation state read by OnClickTri and the Escape key. Mode handlers pick the scene
 * index and show the player buttons; player handlers reset the character and boss slots, save, and
 * load that scene. SaveLoad.game is static, so it survives the scene change.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.IO;

/// <summary>
/// Holds persisted progress and the current match setup; XmlSerializer writes its public fields as
/// elements of the save file.
/// </summary>
[Serializable]
public class Game
{
    public static Game current;
    
    public bool isFullScreen;

    /// <summary>
    /// Initial values matter on load: XmlSerializer runs the constructor first, so any field
    /// missing from a save file keeps the value set here.
    /// </summary>
    public int StageNum = 1;
    public int GameMode = 1;
    public int Scene;

    /// <summary>
    /// Read by ViewMechSelect: any value above zero shows the survival and versus buttons in their
    /// On state.
    /// </summary>
    public int IsClear;

    /// <summary>
    /// Set to 1, 2 or 3 by the player buttons; SelectCheck treats 1 as single-slot picking and
    /// every other value as two-slot picking.
    /// </summary>
    public int PlayerSelectMode;

    public bool IsPlayer1AI;
    public bool IsPlayer2AI;

    /// <summary>
    /// An empty string means no character chosen; SelectCheck compares against string.Empty to find
    /// free slots.
    /// </summary>
    public string Player1Char = string.Empty;
    public string Player2Char = string.Empty;
    public string Boss1Char = string.Empty;
    public string Boss2Char = string.Empty;
    public string Boss3Char = string.Empty;
    public string Boss4Char = string.Empty;

    public string lock_kanu = "person_kanu";
    public string lock_zangbi = "person_zangbi";
    public string lock_joun = "person_joun";
    public string lock_japzol = string.Empty;
    public string lock_boo = string.Empty;
    public string lock_bow = string.Empty;
    public string lock_knife = string.Empty;
    public string lock_catchman = string.Empty;
    public string lock_horse = string.Empty;
    public string lock_seohwang = string.Empty;
    public string lock_huger = string.Empty;
    public string lock_hahudon = string.Empty;
    public string lock_yupo = string.Empty;

    public int gameMoney = 50000;

    /// <summary>
    /// XmlSerializer needs this public parameterless constructor to create instances while
    /// deserializing.
    /// </summary>
    public Game()
    {
    }
}

/// <summary>
/// Static, so the single Game instance outlives scene loads and every scene reads and writes the
/// same object.
/// </summary>
public static class SaveLoad
{
    public static Game game;

    /// <summary>
    /// Replaces the save file with the current SaveLoad.game; File.Create truncates any existing
    /// file before the XML is written.
    /// </summary>
    public static void Save()
    {
        XmlSerializer xs = new XmlSerializer(typeof(Game));
        FileStream fileStream = File.Create(Application.persistentDataPath + "/IROKE_DEMO.sav");
        xs.Serialize(fileStream, SaveLoad.game);
        fileStream.Close();
    }

    /// <summary>
    /// Does nothing when no save exists, leaving SaveLoad.game as it was, so callers must create a
    /// default Game beforehand.
    /// </summary>
    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/IROKE_DEMO.sav"))
        {
            XmlSerializer xs = new XmlSerializer(typeof(Game));
            FileStream fileStream = File.Open(Application.persistentDataPath + "/IROKE_DEMO.sav", FileMode.Open);
            try
            {
                // If the XML does not match Game, Deserialize throws InvalidOperationException,
                // which is swallowed: game keeps its earlier value and finally still closes the
                // stream.
                SaveLoad.game = (Game)xs.Deserialize(fileStream);
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                fileStream.Close();
            }
        }
    }

    public static bool bIntroLoaded = false;
}



/// <summary>
/// Serializable holder for a single name, defaulting to empty rather than null.
/// </summary>
[Serializable]
public class Character
{
    public string name;

    public Character()
    {
        this.name = string.Empty;
    }
}

public class IntroController : MonoBehaviour {

    AudioSource SndIntroLogin;

    
    /// <summary>
    /// Delay before the next SceneStep call; a value of zero ends the self-scheduling chain.
    /// </summary>
    float		nextTime = 0.1f;
    /// <summary>
    /// While true, OnClickTri ignores back requests.
    /// </summary>
    bool Is_GoingGame = false;

    public GameObject mTextMeshObj;
    tk2dTextMesh mTextMesh;

    public GameObject baseSprParent;

    GameObject mLogo;
    GameObject mCaution;
    GameObject mTitle;

    GameObject Arcade_On;
    GameObject Mech_On;
    GameObject Mech_Off;
    GameObject Sur_On;
    GameObject Sur_Off;
    GameObject Vs_On;
    GameObject Vs_Off;
    
    GameObject Player_1;
    GameObject Player_2;
    GameObject Player_1AI;

    GameObject SelectPlayer;

    GameObject kanuSelect;
    GameObject zangbiSelect;
    GameObject jounSelect;

    GameObject TriBtnArea;

    GameObject ClickToStartArea;
    GameObject ClickToStart;

    Vector3 kanuPos;
    Vector3 zangbiPos;
    Vector3 jounPos;

    tk2dSpriteAnimator kanuAni;
    tk2dSpriteAnimator zangbiAni;
    tk2dSpriteAnimator jounAni;

    /// <summary>
    /// Flips on each blink so ClickToStart is shown and hidden on alternate calls.
    /// </summary>
    bool ToggleClickToStart = true;

    /// <summary>
    /// Position in the intro: 0 to 4 are timed stages run by SceneStep, 4 is the title with mode
    /// buttons, and 6 is the player-count choice. OnClickTri steps back from 6 to 4 and from 7 to
    /// 6.
    /// </summary>
    int		step    = 0;

    bool	bCharMoving    = false;
    bool	bOldCharMoving = false;
    float	nCharPosLeft   = 0;

    /// <summary>
    /// Build index passed to LoadScene once a player button is pressed: 1 Arcade, 2 Mechakucha, 3
    /// Sur, 4 Vs, set by the matching mode handler.
    /// </summary>
    int nextSceneMode;

	// Use this for initialization
	void Start () {
        
        // A Game must exist before Load, because Load leaves it untouched when the file is missing
        // or unreadable.
        if (SaveLoad.game == null)
        {
            SaveLoad.game = new Game();
        }

        SaveLoad.Load();

        // Applied after Load, so money starts at 50000 here whatever the save file held.
        SaveLoad.game.gameMoney = 50000;

        // Looked up by object name; SceneStep checks it for null before playing.
        SndIntroLogin = GameObject.Find("SndIntroLogin").GetComponent<AudioSource>();


        // Each FindChild call dereferences .gameObject directly, so every named child must exist
        // under its parent or Start throws.
        mLogo = baseSprParent.transform.FindChild("logo").gameObject;
        mCaution = baseSprParent.transform.FindChild("caution").gameObject;
        mTitle = baseSprParent.transform.FindChild("title").gameObject;

        TriBtnArea = baseSprParent.transform.FindChild("TriBtnArea").gameObject;
        ClickToStartArea = baseSprParent.transform.FindChild("ClickToStartArea").gameObject;
        ClickToStart = ClickToStartArea.transform.FindChild("ClickToStart").gameObject;

        Arcade_On = mTitle.transform.FindChild("ModeArcade").gameObject;
        Mech_On = mTitle.transform.FindChild("ModeMechOn").gameObject;
        Mech_Off = mTitle.transform.FindChild("ModeMechOff").gameObject;
        Sur_On = mTitle.transform.FindChild("ModeSurOn").gameObject;
        Sur_Off = mTitle.transform.FindChild("ModeSurOff").gameObject;
        Vs_On = mTitle.transform.FindChild("ModeVsOn").gameObject;
        Vs_Off = mTitle.transform.FindChild("ModeVsOff").gameObject;
        
        Player_1 = mTitle.transform.FindChild("PLAYER1").gameObject;
        Player_2 = mTitle.transform.FindChild("PLAYER2").gameObject;
        Player_1AI = mTitle.transform.FindChild("PLAYER1AI").gameObject;

        //Fade In
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.DurationEnter = 0f;
        // With DurationEnter set to zero just above, the enter fade is immediate; the three Update
        // calls come after the settings change and before TransitionEnter, the same order
        // SceneStep uses.
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionShaderEnter = Com.LuisPedroFonseca.ProCamera2D.TransitionsFXShaders.Fade;
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties();
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders();
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionEnter();

        // The title and its buttons stay hidden until SceneStep reaches step 4.
        mTitle.SetActive(false);

        // ViewMechSelect(true) turns some mode buttons on, but the lines that follow switch all
        // seven off again, so they start hidden either way.
        ViewMechSelect(true);
        ViewPlayerSelect(false);

        Arcade_On.SetActive(false);
        Mech_On.SetActive(false);
        Mech_Off.SetActive(false);
        Sur_On.SetActive(false);
        Sur_Off.SetActive(false);
        Vs_On.SetActive(false);
        Vs_Off.SetActive(false);
        
        TriBtnArea.SetActive(false);
        ClickToStartArea.SetActive(false);

        mTextMesh = mTextMeshObj.GetComponent<tk2dTextMesh>();

        // Starts the timed sequence at step 0 after 0.1 seconds.
        Invoke("SceneStep", 0.1f);

	}

    /// <summary>
    /// Blinks the prompt every 0.5 seconds while its area is active. It always reschedules itself,
    /// even while the area is hidden, so only CancelInvoke in OnClickToStart ends the loop.
    /// </summary>
    void InvokeClickToStart()
    {
        if (ClickToStartArea.activeSelf)
        {
            ClickToStart.SetActive(ToggleClickToStart);
            ToggleClickToStart = !ToggleClickToStart;
        }
        Invoke("InvokeClickToStart", 0.5f);
    }

    /// <summary>
    /// Cancels the pending blink call so the loop ends, then hides the prompt area and shows the
    /// mode buttons.
    /// </summary>
    void OnClickToStart()
    {
        CancelInvoke("InvokeClickToStart");

        ClickToStartArea.SetActive(false);

        ViewMechSelect(true);
    }

    /// <summary>
    /// Back action, also triggered by Escape in Update. From the player-count choice (6) it returns
    /// to mode selection (4); from 7 it returns to 6 and clears the player mode and both character
    /// slots. Other steps, including the timed intro, are ignored.
    /// </summary>
    void OnClickTri()
    {
        if (this.Is_GoingGame)
            return;


        if (step == 6)
        {
            step = 4;

            ViewPlayerSelect(false);
            ViewMechSelect(true);
        }
        else if (step == 7)
        {
            step = 6;

            SaveLoad.game.PlayerSelectMode = 0;
            SaveLoad.game.Player1Char = string.Empty;
            SaveLoad.game.Player2Char = string.Empty;

            TriBtnArea.SetActive(false);   
        }
    }

    /// <summary>
    /// Single-player start: resets the match slots, marks neither side as AI, saves, then loads the
    /// scene chosen by the mode handler.
    /// </summary>
    void OnClickPlayer1()
    {
        SaveLoad.game.PlayerSelectMode = 1;
        SaveLoad.game.Player1Char = string.Empty;
        SaveLoad.game.Player2Char = string.Empty;
        SaveLoad.game.IsPlayer1AI = false;
        SaveLoad.game.IsPlayer2AI = false;

        SaveLoad.game.Boss1Char = string.Empty;
        SaveLoad.game.Boss2Char = string.Empty;
        SaveLoad.game.Boss3Char = string.Empty;
        SaveLoad.game.Boss4Char = string.Empty;
        // Saving before LoadScene keeps the file in step with the static game object the next
        // scene inherits.
        SaveLoad.Save();
        UnityEngine.SceneManagement.SceneManager.LoadScene(this.nextSceneMode);
    }

    /// <summary>
    /// Two human players: PlayerSelectMode 2 with neither side marked as AI.
    /// </summary>
    void OnClickPlayer2()
    {
        SaveLoad.game.PlayerSelectMode = 2;
        SaveLoad.game.Player1Char = string.Empty;
        SaveLoad.game.Player2Char = string.Empty;
        SaveLoad.game.IsPlayer1AI = false;
        SaveLoad.game.IsPlayer2AI = false;

        SaveLoad.game.Boss1Char = string.Empty;
        SaveLoad.game.Boss2Char = string.Empty;
        SaveLoad.game.Boss3Char = string.Empty;
        SaveLoad.game.Boss4Char = string.Empty;
        SaveLoad.Save();
        UnityEngine.SceneManagement.SceneManager.LoadScene(this.nextSceneMode);
    }

    /// <summary>
    /// Same as the other player buttons except that player 2 is flagged as AI.
    /// </summary>
    void OnClickPlayer3()
    {
        SaveLoad.game.PlayerSelectMode = 3;
        SaveLoad.game.Player1Char = string.Empty;
        SaveLoad.game.Player2Char = string.Empty;
        SaveLoad.game.IsPlayer1AI = false;
        SaveLoad.game.IsPlayer2AI = true;

        SaveLoad.game.Boss1Char = string.Empty;
        SaveLoad.game.Boss2Char = string.Empty;
        SaveLoad.game.Boss3Char = string.Empty;
        SaveLoad.game.Boss4Char = string.Empty;
        SaveLoad.Save();
        UnityEngine.SceneManagement.SceneManager.LoadScene(this.nextSceneMode);
    }

    /// <summary>
    /// Applies one character pick to the slots. In mode 1 the pick always replaces Player1Char and
    /// Player2Char is cleared. Otherwise a pick toggles: a new name fills the first empty slot, or
    /// is ignored when both are full, and a name already chosen is removed. Example from two empty
    /// slots: pick a gives P1=a, pick b gives P2=b, pick c changes nothing, pick a again empties
    /// P1.
    /// </summary>
    void SelectCheck(string charName)
    {
        if (SaveLoad.game.PlayerSelectMode == 1)
        {
            SaveLoad.game.Player2Char = string.Empty;

            if (SaveLoad.game.Player1Char == string.Empty)
            {
                SaveLoad.game.Player1Char = charName;
            }
            else
            {
                SaveLoad.game.Player1Char = charName;
            }
        }
        else
        {
            if (SaveLoad.game.Player1Char != charName && SaveLoad.game.Player2Char != charName)
            {
                if (SaveLoad.game.Player1Char == string.Empty)
                {
                    SaveLoad.game.Player1Char = charName;
                }
                else if (SaveLoad.game.Player2Char == string.Empty)
                {
                    SaveLoad.game.Player2Char = charName;
                }
            }
            else
            {
                if (SaveLoad.game.Player1Char == charName)
                {
                    SaveLoad.game.Player1Char = string.Empty;
                }
                else if (SaveLoad.game.Player2Char == charName)
                {
                    SaveLoad.game.Player2Char = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides the mode buttons. Survival and versus show their On version only once IsClear
    /// is above zero, otherwise their Off version; Mech_Off is only ever switched off here.
    /// </summary>
    void ViewMechSelect(bool bEnable)
    {
        if (bEnable)
        {
            this.Arcade_On.SetActive(true);
            this.Mech_On.SetActive(true);

            if (SaveLoad.game.IsClear > 0)
            {
                this.Sur_On.SetActive(true);
                this.Sur_Off.SetActive(false);

                this.Vs_On.SetActive(true);
                this.Vs_Off.SetActive(false);
            }
            else
            {
                this.Sur_On.SetActive(false);
                this.Sur_Off.SetActive(true);

                this.Vs_On.SetActive(false);
                this.Vs_Off.SetActive(true);
            }
        }
        else
        {
            this.Arcade_On.SetActive(false);
            this.Mech_On.SetActive(false);
            this.Mech_Off.SetActive(false);
            this.Sur_On.SetActive(false);
            this.Sur_Off.SetActive(false);
            this.Vs_On.SetActive(false);
            this.Vs_Off.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles all three player-count buttons together; OnClickVs hides the AI one again
    /// afterwards.
    /// </summary>
    void ViewPlayerSelect(bool bEnable)
    {
        this.Player_1.SetActive(bEnable);
        this.Player_2.SetActive(bEnable);
        this.Player_1AI.SetActive(bEnable);
    }

    /// <summary>
    /// Each mode handler swaps the mode buttons for the player buttons, moves step to 6 so back
    /// navigation works, and records the scene index to load.
    /// </summary>
    void OnClickArcade()
    {
        ViewMechSelect(false);
        ViewPlayerSelect(true);
        step = 6;
        nextSceneMode = 1;
    }

    void OnClickMechakucha()
    {
        ViewMechSelect(false);
        ViewPlayerSelect(true);
        step = 6;
        nextSceneMode = 2;
    }

    void OnClickSur()
    {
        ViewMechSelect(false);
        ViewPlayerSelect(true);
        step = 6;
        nextSceneMode = 3;
    }

    void OnClickVs()
    {
        ViewMechSelect(false);
        ViewPlayerSelect(true);
        // Must follow ViewPlayerSelect(true), which re-enables the AI button; versus offers only
        // the human player counts.
        this.Player_1AI.SetActive(false);
        step = 6;
        nextSceneMode = 4;
    }


    /// <summary>
    /// Advances the intro by one stage per call and reschedules itself with nextTime. Timeline from
    /// Start: step 0 at 0.1 s fades in the logo, 1 at 2.1 s fades out, 2 at 2.6 s shows the
    /// caution, 3 at 4.6 s fades out, 4 at 5.1 s shows the title.
    /// </summary>
    void SceneStep () {
		switch (step) 
        {
        case 0:
            mLogo.SetActive(true);

            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.DurationEnter = 0.5f;
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionShaderEnter = Com.LuisPedroFonseca.ProCamera2D.TransitionsFXShaders.Fade;
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionEnter();

            nextTime = 2f;
            break;
        case 1:
            
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.DurationEnter = 0.5f;
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionShaderExit = Com.LuisPedroFonseca.ProCamera2D.TransitionsFXShaders.Fade;
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionExit();
            

			nextTime = 0.5f;                   
			break;
		case 2:
            mLogo.SetActive(false);
            mCaution.SetActive(true);

            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.DurationEnter = 0.5f;
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionShaderExit = Com.LuisPedroFonseca.ProCamera2D.TransitionsFXShaders.Fade;
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionEnter();

			nextTime = 2f;
			break;
		case 3:
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.DurationEnter = 0.5f;
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionShaderExit = Com.LuisPedroFonseca.ProCamera2D.TransitionsFXShaders.Fade;
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionExit();

			nextTime = 0.5f;
			break;
        // Final timed stage: starts the login sound, the click-to-start blink loop and the title
        // fade-in.
        case 4:
            if (SndIntroLogin != null)
            {
                SndIntroLogin.Play();
            }

            mCaution.SetActive(false);

            ClickToStartArea.SetActive(true);
            Invoke("InvokeClickToStart", 0.5f);
            
            this.mTitle.SetActive(true);

            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.DurationEnter = 0.5f;
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionShaderExit = Com.LuisPedroFonseca.ProCamera2D.TransitionsFXShaders.Fade;
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders();
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionEnter();

            // Zero stops the chain and leaves step at 4, the value OnClickTri returns to from 6.
            nextTime = 0f;
            break;
        case 5:

            nextTime = 0f;
            break;
        }

        // step advances only when another call is scheduled, so a stage with nextTime zero ends
        // the sequence without moving on.
        if (nextTime > 0)
        {
            Invoke("SceneStep", nextTime);
            step++;
        }
	}


    /// <summary>
    /// Saves, then loads build index 5 directly without using nextSceneMode.
    /// </summary>
    void goNext()
    {

        SaveLoad.Save();

        UnityEngine.SceneManagement.SceneManager.LoadScene(5);
    }


    // Update is called once per frame
    void Update()
    {
        // Escape acts as the back button.
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickTri();
        }
    }
}
