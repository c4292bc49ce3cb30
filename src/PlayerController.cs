/*
 * Turns keyboard and two-gamepad input into SendMessage calls on the GameController's 1P and 2P
 * Persons: "OnMove" with a two-element direction array and "OnButton" with a key name. Two-player
 * mode applies when both character names are set and player 2 is not AI; otherwise every source
 * drives 1P. Escape and the menu handlers toggle mGlobalPause together with roomvMenuObj, and
 * while paused Update only listens for Escape. Menu choices that leave the scene save first, then
 * switch scenes after a 0.5 s Invoke.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class PlayerController : MonoBehaviour
{
	// Use this for initialization

    public GameObject roomvMenuObj;
	public GameController mGameController;
	int CharSel = 0;	
	/// <summary>
	/// Last direction sign seen from each axis source, so OnMove fires only when a sign changes
	/// rather than every frame.
	/// </summary>
	int oldHori = 0;
	int oldVer = 0;
	int oldHori2 = 0;
	int oldVer2 = 0;
	int oldHoriKey = 0;
	int oldVerKey = 0;
	/// <summary>
	/// Time the C key or pad B was last up (or, for 1P in two-player mode, last tapped), used to
	/// measure hold length; C_PRESS_ON_1P records that the long-hold "C1" was sent.
	/// </summary>
	float C_PRESS_1P = 0;
	bool C_PRESS_ON_1P = false;
	float C_PRESS_2P = 0;
	bool C_PRESS_ON_2P = false;
	bool bIs_16_9 = true;
    void Start()
    {
     	
    }

	void MeshOff()
	{
	
	}


    /// <summary>
    /// Invoke reaches this method by its name string, so renaming it breaks the delayed call; the
    /// save happens before scene 0 loads.
    /// </summary>
    void InvokeGoToTitle() {
        SaveLoad.Save();
        SceneManager.LoadScene(0);
    }


    void OnClickGotoTitleYes() {
        mGameController.mGlobalPause = false;
        roomvMenuObj.SetActive(false);
        base.Invoke("InvokeGoToTitle", 0.5f);
    }

    void OnClickGotoTitleNo() {
        roomvMenuObj.SetActive(false);
        mGameController.mGlobalPause = false;
        roomvMenuObj.SetActive(false);
    }

    void InvokeRestart() {
        // The current stage number goes into the save data before saving, so the saved game
        // carries it when scene 5 loads.
        SaveLoad.game.StageNum = mGameController.mStageNum;
        SaveLoad.Save();
        SceneManager.LoadScene(5);
    }


    void OnClickRestartYes() {
        mGameController.mGlobalPause = false;
        roomvMenuObj.SetActive(false);
        base.Invoke("InvokeRestart", 0.5f);
    }

    void OnClickRestartNo() {
        roomvMenuObj.SetActive(false);
        mGameController.mGlobalPause = false;
        roomvMenuObj.SetActive(false);
    }
    void OnClicFullScreenYes()
    {
        mGameController.mGlobalPause = false;
        roomvMenuObj.SetActive(false);

        Screen.fullScreen = true;
    }
    void OnClicFullScreenNo()
    {

        mGameController.mGlobalPause = false;
        roomvMenuObj.SetActive(false);

        Screen.fullScreen = false;
    }
    
    void OnClickTri() {
        mGameController.mGlobalPause = true;
        roomvMenuObj.SetActive(true);
    }
    void Update()
    {

		// While paused, Escape closes the menu, and returning here keeps all game input away from
		// both players.
		if (mGameController.mGlobalPause) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				mGameController.mGlobalPause = false;
				roomvMenuObj.SetActive (false);
			}
			return;
		}

		if (mGameController.mPERSON_1P == null && mGameController.mPERSON_2P == null)
			return;


		// GetButtonDown is true only on the press frame, GetButton on every held frame; in
		// two-player mode pad One drives 2P and pad Two drives 1P.
		bool buttonStart1P = GamepadInput.GamePad.GetButtonDown(GamepadInput.GamePad.Button.X,GamepadInput.GamePad.Index.One);
		bool buttonA1P = GamepadInput.GamePad.GetButtonDown(GamepadInput.GamePad.Button.A,GamepadInput.GamePad.Index.One);
		bool buttonB1P = GamepadInput.GamePad.GetButtonDown(GamepadInput.GamePad.Button.B,GamepadInput.GamePad.Index.One);
		bool buttonBHold1P = GamepadInput.GamePad.GetButton(GamepadInput.GamePad.Button.B,GamepadInput.GamePad.Index.One);
		bool buttonStart2P = GamepadInput.GamePad.GetButtonDown(GamepadInput.GamePad.Button.X,GamepadInput.GamePad.Index.Two);
		bool buttonA2P = GamepadInput.GamePad.GetButtonDown(GamepadInput.GamePad.Button.A,GamepadInput.GamePad.Index.Two);
		bool buttonB2P = GamepadInput.GamePad.GetButtonDown(GamepadInput.GamePad.Button.B,GamepadInput.GamePad.Index.Two);
		bool buttonBHold2P = GamepadInput.GamePad.GetButton(GamepadInput.GamePad.Button.B,GamepadInput.GamePad.Index.Two);

		float inputH = Input.GetAxis ("Horizontal");
		float inputV = Input.GetAxis ("Vertical");

		// Only the sign of each axis is kept: 0.3 becomes 1, -0.01 becomes -1, and exactly 0 stays
		// 0.
		int hori = inputH > 0 ? 1 : (inputH < 0 ? -1 : 0);
		int ver = inputV > 0 ? 1 : (inputV < 0 ? -1 : 0);

		// The main Horizontal/Vertical axes steer 2P in two-player mode and 1P otherwise.
		if (hori != oldHori || ver != oldVer) {
			if (SaveLoad.game.Player1Char != string.Empty && SaveLoad.game.Player2Char != string.Empty && !SaveLoad.game.IsPlayer2AI) {
				if (mGameController.mPERSON_2P != null && mGameController.mPERSON_2P.IsEnablePlayer)
					mGameController.mPERSON_2P.SendMessage ("OnMove", new int[2]{ hori, ver });
			} else if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
				mGameController.mPERSON_1P.SendMessage ("OnMove", new int[2]{ hori, ver });
		}			 				

		// Stored every frame, even when nothing was sent, so the next frame compares against the
		// current sign.
		oldHori = hori;
		oldVer = ver;

        float inputHK = Input.GetAxis("HorizontalKey");
        float inputVK = Input.GetAxis("VerticalKey");
        int horiK = inputHK > 0 ? 1 : (inputHK < 0 ? -1 : 0);
        int verK = inputVK > 0 ? 1 : (inputVK < 0 ? -1 : 0);


        // Both branches send to 1P, so the key axes always move 1P; the Horizontal2 axes below do
        // the same.
        if (horiK != oldHoriKey || verK != oldVerKey)
        {
            if (SaveLoad.game.Player1Char != string.Empty && SaveLoad.game.Player2Char != string.Empty && !SaveLoad.game.IsPlayer2AI)
            {
                if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
                    mGameController.mPERSON_1P.SendMessage("OnMove", new int[2] { horiK, verK }); // 키패드방향
            }
            else
            {
                if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
                    mGameController.mPERSON_1P.SendMessage("OnMove", new int[2] { horiK, verK }); // 키패드방향
            }
        }

        oldHoriKey = horiK;
        oldVerKey = verK;

        float inputH2 = Input.GetAxis ("Horizontal2");
		float inputV2 = Input.GetAxis ("Vertical2");

		int hori2 = inputH2 > 0 ? 1 : (inputH2 < 0 ? -1 : 0);
		int ver2 = inputV2 > 0 ? 1 : (inputV2 < 0 ? -1 : 0);


		if (hori2 != oldHori2 || ver2 != oldVer2) {
			if (SaveLoad.game.Player1Char != string.Empty && SaveLoad.game.Player2Char != string.Empty && !SaveLoad.game.IsPlayer2AI) {
				if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
					mGameController.mPERSON_1P.SendMessage ("OnMove", new int[2]{ hori2, ver2 }); // 4방향
			} else {
				if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
					mGameController.mPERSON_1P.SendMessage ("OnMove", new int[2]{ hori2, ver2 });
			}
		}

		oldHori2 = hori2;
		oldVer2 = ver2;

		// Two-player buttons: keyboard Z/X/C and pad Two go to 1P, pad One goes to 2P; a pad's X
		// maps to "Z", A to "X" and B to "C".
		if (SaveLoad.game.Player1Char != string.Empty && SaveLoad.game.Player2Char != string.Empty && !SaveLoad.game.IsPlayer2AI) {
			if (Input.GetKeyDown (KeyCode.Z) || buttonStart2P) {
				if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
					mGameController.mPERSON_1P.SendMessage ("OnButton", "Z"); // KEY Z	
			}

			if (Input.GetKeyDown (KeyCode.X) || buttonA2P) {
				if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
					mGameController.mPERSON_1P.SendMessage ("OnButton", "X"); // KEY X
			}

			// A fresh C press within one second of the timer sends "C" and restarts the timer;
			// holding past one second sends nothing, and release resets the timer. This mode sends
			// no "C1" or "C2".
			if (Input.GetKey (KeyCode.C) || buttonBHold2P) {
				if (Time.time - C_PRESS_1P > 1.0f) {
				} else if (Input.GetKeyDown (KeyCode.C) || buttonB2P) {
					if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
						mGameController.mPERSON_1P.SendMessage ("OnButton", "C"); // KEY C
					
					C_PRESS_1P = Time.time;
				}
			} else {
				C_PRESS_1P = Time.time;
			}




			if (buttonStart1P) {
				if (mGameController.mPERSON_2P != null && mGameController.mPERSON_2P.IsEnablePlayer)
					mGameController.mPERSON_2P.SendMessage ("OnButton", "Z"); // KEY Z	
			}

			if (buttonA1P) {
				if (mGameController.mPERSON_2P != null && mGameController.mPERSON_2P.IsEnablePlayer)
					mGameController.mPERSON_2P.SendMessage ("OnButton", "X"); // KEY X
			}

			if (buttonBHold1P) {
				// C_PRESS_2P is refreshed only while B is up, so the one-second window runs from
				// the last frame pad One's B was released.
				if (Time.time - C_PRESS_2P > 1.0f) {
				} else if (buttonB1P) {
					if (mGameController.mPERSON_2P != null && mGameController.mPERSON_2P.IsEnablePlayer)
						mGameController.mPERSON_2P.SendMessage ("OnButton", "C"); // KEY C
				}
			} else {
				C_PRESS_2P = Time.time;
			}


		} else {

			if (Input.GetKeyDown (KeyCode.Z) || buttonStart1P || buttonStart2P) {
				if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
					mGameController.mPERSON_1P.SendMessage ("OnButton", "Z"); // KEY Z	
			}

			if (Input.GetKeyDown (KeyCode.X) || buttonA1P || buttonA2P) {
				if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
					mGameController.mPERSON_1P.SendMessage ("OnButton", "X"); // KEY X
			}

			// The timer is refreshed on every frame with nothing held, so it marks when the hold
			// began. A press sends "C"; after more than 1 s held, "C1" is sent once; on release,
			// "C2" follows only if "C1" was sent. Example: press at 5.0 s and still held at 6.02 s
			// sends "C1"; release at 7.3 s sends "C2".
			if (Input.GetKey (KeyCode.C) || buttonBHold1P || buttonBHold2P) {
				if (Time.time - C_PRESS_1P > 1.0f) {
					if (!C_PRESS_ON_1P) {
						C_PRESS_ON_1P = true;
						if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
							mGameController.mPERSON_1P.SendMessage ("OnButton", "C1"); // KEY C		
					}
				} else if (Input.GetKeyDown (KeyCode.C) || buttonB1P || buttonB2P) {
					if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
						mGameController.mPERSON_1P.SendMessage ("OnButton", "C"); // KEY C
				}
			} else {
				C_PRESS_1P = Time.time;

				if (C_PRESS_ON_1P) {
					C_PRESS_ON_1P = false;
					if (mGameController.mPERSON_1P != null && mGameController.mPERSON_1P.IsEnablePlayer)
						mGameController.mPERSON_1P.SendMessage ("OnButton", "C2"); // KEY C	
				}
			}
		}

        // Checked after this frame's input was already forwarded; Escape opens the pause menu,
        // otherwise Alt+Return toggles fullscreen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			mGameController.mGlobalPause = true;
			roomvMenuObj.SetActive (true);
        }
        else if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.Return))
        {
            Screen.fullScreen = !Screen.fullScreen;
        }
    }
}
