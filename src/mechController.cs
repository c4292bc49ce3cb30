/*
 * Runs a character-select screen for boss mode. Start loads the saved game, finds the screen's UI
 * objects by name under baseSprParent, forces default unlocks and boss picks, then draws the lock
 * state and the selection markers. The OnClickLeft* and OnClickRight* handlers both go through
 * OnClickChar. A left portrait fills player slots through SelectCheck, a right one fills the four
 * boss slots through SelectCheck2, and a locked portrait opens an unlock window priced by
 * GetListPersonMoney. All picks, unlocks and money live in SaveLoad.game, and ViewCharMsgSelect
 * re-reads them after each change. Leaving the screen saves and then loads a scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Com.LuisPedroFonseca.ProCamera2D;

public class mechController : MonoBehaviour 
{
	bool Is_GoingGame;
	
	public GameObject mTextMeshObj;
	/// <summary>
	/// Fetched from mTextMeshObj at the end of Start.
	/// </summary>
	tk2dTextMesh mTextMesh;

	
	/// <summary>
	/// Root of the screen, assigned in the inspector; Start reads it with no check, so if it is
	/// unassigned Start throws before any other setup.
	/// </summary>
	public GameObject 		baseSprParent;


	GameObject SelectPlayer;
	GameObject MsgSelect1P;
	GameObject MsgSelect2P;
	GameObject MsgSelect1PAI;
	GameObject MsgSelect1Boss1;
	GameObject MsgSelect1Boss2;
	GameObject MsgSelect1Boss3;
	GameObject MsgSelect1Boss4;
	GameObject MarkStartBtn;

	/// <summary>
	/// Selection markers for the player slots; VisibleMark moves them onto the grid cell of the
	/// picked character.
	/// </summary>
	GameObject MarkSelect1P;
	GameObject MarkSelect2P;
	GameObject MarkSelect1PAI;

	/// <summary>
	/// Boss-slot markers and their diamond icons; ViewCharMsgSelect shows each pair only while that
	/// boss slot is filled.
	/// </summary>
	GameObject MarkSelectBoss1;
	GameObject MarkSelectBoss2;
	GameObject MarkSelectBoss3;
	GameObject MarkSelectBoss4;
	GameObject DiamondBoss1;
	GameObject DiamondBoss2;
	GameObject DiamondBoss3;
	GameObject DiamondBoss4;

	/// <summary>
	/// Left-grid portraits. Their MeshRenderer.enabled flag doubles as the unlocked flag:
	/// refreshLock writes it and OnClickChar reads it.
	/// </summary>
	GameObject LEFT_kanu;
	GameObject LEFT_zangbi;
	GameObject LEFT_joun;
	GameObject LEFT_japzol;
	GameObject LEFT_boo;
	GameObject LEFT_bow;
	GameObject LEFT_knife;
	GameObject LEFT_catchman;
	GameObject LEFT_horse;
	GameObject LEFT_seohwang;
	GameObject LEFT_huger;
	GameObject LEFT_hahudon;
	GameObject LEFT_yupo;
	GameObject LEFT_random;

	/// <summary>
	/// Right-grid portraits used for boss picks; OnClickChar reads their MeshRenderer.enabled the
	/// same way, but refreshLock only writes the left set.
	/// </summary>
	GameObject RIGHT_kanu;
	GameObject RIGHT_zangbi;
	GameObject RIGHT_joun;
	GameObject RIGHT_japzol;
	GameObject RIGHT_boo;
	GameObject RIGHT_bow;
	GameObject RIGHT_knife;
	GameObject RIGHT_catchman;
	GameObject RIGHT_horse;
	GameObject RIGHT_seohwang;
	GameObject RIGHT_huger;
	GameObject RIGHT_hahudon;
	GameObject RIGHT_yupo;
	GameObject RIGHT_random;

	GameObject UnLockWin;
	GameObject lock_char;

	/// <summary>
	/// Digit sprites inside the unlock window; DispMoney writes M1 to M10 (most significant first)
	/// to show the unlock price.
	/// </summary>
	GameObject MoneyUI_M0;
	GameObject MoneyUI_M1;
	GameObject MoneyUI_M2; 
	GameObject MoneyUI_M3; 
	GameObject MoneyUI_M4; 
	GameObject MoneyUI_M5; 
	GameObject MoneyUI_M6; 
	GameObject MoneyUI_M7; 
	GameObject MoneyUI_M8; 
	GameObject MoneyUI_M9; 
	GameObject MoneyUI_M10; 
	/// <summary>
	/// Digit sprites under SCORES that show the player's current money; refreshLock writes them
	/// through DispScoreMoney.
	/// </summary>
	GameObject MoneyUI_S1; 
	GameObject MoneyUI_S2; 
	GameObject MoneyUI_S3; 
	GameObject MoneyUI_S4; 
	GameObject MoneyUI_S5; 
	GameObject MoneyUI_S6; 
	GameObject MoneyUI_S7; 
	GameObject MoneyUI_S8; 
	GameObject MoneyUI_S9; 
	GameObject MoneyUI_S10; 

	GameObject TriBtnArea;
	GameObject ClickToStartArea;
	GameObject ClickToStart;
	bool ToggleClickToStart;

	/// <summary>
	/// Set by OnClickChar when the unlock window opens and read by OnClickLockYes. They keep the
	/// character and price between the two clicks.
	/// </summary>
	string mUnlockPerson = string.Empty;
	int mUnlockPrice = 0;


	// Use this for initialization
	void Start () 
	{
		// A fresh Game is created only when none is held yet, so the log line below has an object
		// to read.
		if(SaveLoad.game == null)
		{
			SaveLoad.game = new Game();
			Debug.Log("널2" + SaveLoad.game.gameMoney.ToString());
		}

		// From here on every read and write goes through SaveLoad.game, so the lookups and
		// defaults below act on the loaded data.
		SaveLoad.Load();

		Debug.Log("MONEY:" + SaveLoad.game.gameMoney.ToString());
		
		// FindChild matches exact child names. A missing child returns null and the .gameObject
		// access then throws, so these names must match the scene hierarchy. SelectPlayer has to
		// be found first because most of the lookups below search under it.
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



		UnLockWin = SelectPlayer.transform.FindChild("UnLockWin").gameObject;
		// lock_char and the M digits sit inside UnLockWin, while the S digits sit under a separate
		// SCORES child of SelectPlayer.
		lock_char = UnLockWin.transform.FindChild("lock_char").gameObject;

		#region MoneyUI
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
		GameObject SCORES = SelectPlayer.transform.FindChild("SCORES").gameObject;
		MoneyUI_S1 = SCORES.transform.FindChild("S1").gameObject;
		MoneyUI_S2 = SCORES.transform.FindChild("S2").gameObject;
		MoneyUI_S3 = SCORES.transform.FindChild("S3").gameObject;
		MoneyUI_S4 = SCORES.transform.FindChild("S4").gameObject;
		MoneyUI_S5 = SCORES.transform.FindChild("S5").gameObject;
		MoneyUI_S6 = SCORES.transform.FindChild("S6").gameObject;
		MoneyUI_S7 = SCORES.transform.FindChild("S7").gameObject;
		MoneyUI_S8 = SCORES.transform.FindChild("S8").gameObject;
		MoneyUI_S9 = SCORES.transform.FindChild("S9").gameObject;
		MoneyUI_S10 = SCORES.transform.FindChild("S10").gameObject;
		#endregion


		// A zero enter duration with the Fade shader makes the enter transition immediate. The
		// three Update calls apply the changed settings before TransitionEnter starts it.
		ProCamera2DTransitionsFX.Instance.DurationEnter = 0f;
		ProCamera2DTransitionsFX.Instance.TransitionShaderEnter = TransitionsFXShaders.Fade;
		ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor ();
		ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties ();
		ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders ();
		ProCamera2DTransitionsFX.Instance.TransitionEnter ();
		
		// Initial visibility: only the 1P prompt shows. ViewCharMsgSelect recomputes all of these
		// at the end of Start anyway.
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



		#region 기본 캐릭터 세팅 할 곳
		// This character is unlocked on every visit, whatever the save says. The change is written
		// to disk by the next Save.
		SetUnLock("person_seohwang");
		#endregion

		#region 기본 보스 세팅 할 곳
		// The four boss slots are overwritten each time the screen opens, so boss picks from the
		// save are discarded. The four names differ, so DupCheck starts out false.
		SaveLoad.game.Boss1Char = "person_japzol";
		SaveLoad.game.Boss2Char = "person_knife";
		SaveLoad.game.Boss3Char = "person_catchman";
		SaveLoad.game.Boss4Char = "person_boo";
		#endregion
				
		mTextMesh = mTextMeshObj.GetComponent<tk2dTextMesh>();

		
		// refreshLock must follow SetUnLock so the default character's portrait shows.
		// ViewCharMsgSelect then places markers for the preset bosses.
		refreshLock();
		ViewCharMsgSelect();
	}

	/// <summary>
	/// Swaps the sprite to "score_txt_" plus the digit, so the sprite collection needs one entry
	/// per digit value that is passed.
	/// </summary>
	void DispScoreSpr(GameObject o, int n)
	{
		tk2dSprite spr = o.GetComponent<tk2dSprite>();
		spr.SetSprite("score_txt_"+n.ToString());
	}


	/// <summary>
	/// Clamps to 1,000,000,000 and writes ten digits, S1 being the billions. For example, 1,234,567
	/// gives S1 to S3 = 0, then 1,2,3,4,5,6 on S4 to S9, and S10 = 67 % 10 = 7. At the cap S1 = 1
	/// and every other digit is 0. Only the upper bound is clamped.
	/// </summary>
	public void DispScoreMoney(int n)
	{
		if( n >= 1000000000 )
			n = 1000000000;

		DispScoreSpr(MoneyUI_S1, (n/1000000000));
		n %= 1000000000;
		DispScoreSpr(MoneyUI_S2, (n/100000000));
		n %= 100000000;
		DispScoreSpr(MoneyUI_S3, (n/10000000));
		n %= 10000000;
		DispScoreSpr(MoneyUI_S4, (n/1000000));
		n %= 1000000;
		DispScoreSpr(MoneyUI_S5, (n/100000));
		n %= 100000;
		DispScoreSpr(MoneyUI_S6, (n/10000));
		n %= 10000;
		DispScoreSpr(MoneyUI_S7, (n/1000));
		n %= 1000;
		DispScoreSpr(MoneyUI_S8, (n/100));
		n %= 100;
		DispScoreSpr(MoneyUI_S9, (n/10));

		// n already holds the last two digits here, so n%10 gives the ones digit.
		DispScoreSpr(MoneyUI_S10, (n%10));
	}

	void DispNumber(GameObject o, int n)
	{
		tk2dSprite spr = o.GetComponent<tk2dSprite>();
		spr.SetSprite("score_txt_"+n.ToString());
	}

	/// <summary>
	/// Same digit split as DispScoreMoney, but written to the unlock window's M1 to M10. M0 is not
	/// written. For example, a price of 100,000,000 shows as 0,1 followed by eight zeros.
	/// </summary>
	public void DispMoney(int n)
	{
		if( n >= 1000000000 )
			n = 1000000000;

		DispNumber(MoneyUI_M1, (n/1000000000));
		n %= 1000000000;
		DispNumber(MoneyUI_M2, (n/100000000));
		n %= 100000000;
		DispNumber(MoneyUI_M3, (n/10000000));
		n %= 10000000;
		DispNumber(MoneyUI_M4, (n/1000000));
		n %= 1000000;
		DispNumber(MoneyUI_M5, (n/100000));
		n %= 100000;
		DispNumber(MoneyUI_M6, (n/10000));
		n %= 10000;
		DispNumber(MoneyUI_M7, (n/1000));
		n %= 1000;
		DispNumber(MoneyUI_M8, (n/100));
		n %= 100;
		DispNumber(MoneyUI_M9, (n/10));

		DispNumber(MoneyUI_M10, (n%10));
	}

	//언락 호출
	void ShowUnlockWin(bool bShow, int money=0, string sPerson = "")
	{
		// When opening, the portrait sprite name comes from the character name; when closing, only
		// the window is hidden and the sprite is left as is.
		if(bShow)
		{
			tk2dSprite spr = lock_char.GetComponent<tk2dSprite>();
			// Substring(7) drops the seven-character "person_" prefix, so "person_horse" becomes
			// "mecha_ui_horse". When bShow is true, sPerson must be at least seven characters long
			// or Substring throws.
			spr.SetSprite("mecha_ui_" + sPerson.Substring(7));
			DispMoney(money);
		}
		UnLockWin.SetActive(bShow);
	}

	/// <summary>
	/// Maps indices 1 to 13 to a left or right portrait, in the same order as GetListPerson. Any
	/// other index returns LEFT_random even when IsLeft is false.
	/// </summary>
	GameObject GetObjectChar(bool IsLeft, int n)
	{
		switch(n)
		{
		case 1:		return (IsLeft==true)?LEFT_kanu:RIGHT_kanu;
		case 2:		return (IsLeft==true)?LEFT_zangbi:RIGHT_zangbi;
		case 3:		return (IsLeft==true)?LEFT_joun:RIGHT_joun;
		case 4:		return (IsLeft==true)?LEFT_japzol:RIGHT_japzol;
		case 5:		return (IsLeft==true)?LEFT_boo:RIGHT_boo;
		case 6:		return (IsLeft==true)?LEFT_bow:RIGHT_bow;
		case 7:		return (IsLeft==true)?LEFT_knife:RIGHT_knife;
		case 8:		return (IsLeft==true)?LEFT_catchman:RIGHT_catchman;
		case 9:		return (IsLeft==true)?LEFT_horse:RIGHT_horse;
		case 10:	return (IsLeft==true)?LEFT_seohwang:RIGHT_seohwang;
		case 11:	return (IsLeft==true)?LEFT_huger:RIGHT_huger;
		case 12:	return (IsLeft==true)?LEFT_hahudon:RIGHT_hahudon;
		case 13:	return (IsLeft==true)?LEFT_yupo:RIGHT_yupo;
		default:	return LEFT_random;
		}
	}

	/// <summary>
	/// Unknown names, including "person_random" and an empty string, fall to index 13 and return
	/// the last portrait, not the random one.
	/// </summary>
	GameObject GetObjectCharFromString(bool IsLeft, string name)
	{
		switch(name)
		{
		case "person_kanu":		return GetObjectChar(IsLeft, 1);
		case "person_zangbi":	return GetObjectChar(IsLeft, 2);
		case "person_joun":		return GetObjectChar(IsLeft, 3);
		case "person_japzol":	return GetObjectChar(IsLeft, 4);
		case "person_boo":		return GetObjectChar(IsLeft, 5);
		case "person_bow":		return GetObjectChar(IsLeft, 6);
		case "person_knife":	return GetObjectChar(IsLeft, 7);
		case "person_catchman":	return GetObjectChar(IsLeft, 8);
		case "person_horse":	return GetObjectChar(IsLeft, 9);
		case "person_seohwang":	return GetObjectChar(IsLeft, 10);
		case "person_huger":	return GetObjectChar(IsLeft, 11);
		case "person_hahudon":	return GetObjectChar(IsLeft, 12);
		case "person_yupo":		return GetObjectChar(IsLeft, 13);
		default:				return GetObjectChar(IsLeft, 13);
		}
	}

	/// <summary>
	/// Returns true exactly when the character's save field holds its own name, which SetUnLock
	/// writes. refreshLock treats true as unlocked and shows the portrait. Unknown names return
	/// false.
	/// </summary>
	bool GetIsLock(string name)
	{
		switch(name)
		{
		case "person_kanu":		return (SaveLoad.game.lock_kanu==name)?true:false;
		case "person_zangbi":	return (SaveLoad.game.lock_zangbi==name)?true:false;
		case "person_joun":		return (SaveLoad.game.lock_joun==name)?true:false;
		case "person_japzol":	return (SaveLoad.game.lock_japzol==name)?true:false;
		case "person_boo":		return (SaveLoad.game.lock_boo==name)?true:false;
		case "person_bow":		return (SaveLoad.game.lock_bow==name)?true:false;
		case "person_knife":	return (SaveLoad.game.lock_knife==name)?true:false;
		case "person_catchman":	return (SaveLoad.game.lock_catchman==name)?true:false;
		case "person_horse":	return (SaveLoad.game.lock_horse==name)?true:false;
		case "person_seohwang":	return (SaveLoad.game.lock_seohwang==name)?true:false;
		case "person_huger":	return (SaveLoad.game.lock_huger==name)?true:false;
		case "person_hahudon":	return (SaveLoad.game.lock_hahudon==name)?true:false;
		case "person_yupo":	return (SaveLoad.game.lock_yupo==name)?true:false;
		default:				return false;
		}
	}

	/// <summary>
	/// Marks a character unlocked by storing its own name in its save field. Unknown names change
	/// nothing.
	/// </summary>
	void SetUnLock(string name)
	{
		switch(name)
		{
		case "person_kanu":		SaveLoad.game.lock_kanu = name;break;
		case "person_zangbi":	SaveLoad.game.lock_zangbi = name;break;
		case "person_joun":		SaveLoad.game.lock_joun = name;break;
		case "person_japzol":	SaveLoad.game.lock_japzol = name;break;
		case "person_boo":		SaveLoad.game.lock_boo = name;break;
		case "person_bow":		SaveLoad.game.lock_bow = name;break;
		case "person_knife":	SaveLoad.game.lock_knife = name;break;
		case "person_catchman":	SaveLoad.game.lock_catchman = name;break;
		case "person_horse":	SaveLoad.game.lock_horse = name;break;
		case "person_seohwang":	SaveLoad.game.lock_seohwang = name;break;
		case "person_huger":	SaveLoad.game.lock_huger = name;break;
		case "person_hahudon":	SaveLoad.game.lock_hahudon = name;break;
		case "person_yupo":	SaveLoad.game.lock_yupo = name;break;
		}
	}


		/// <summary>
		/// Index-to-name table in the same 1 to 13 order as GetObjectChar; any other index gives an
		/// empty string.
		/// </summary>
		string GetListPerson(int n)
	{
		switch(n)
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
	/// Inverse of the table above; unknown names give 0.
	/// </summary>
	int GetListPerson(string sPerson)
	{
		switch(sPerson)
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
		case "person_yupo" : return 13;
		default: return 0;
		}
	}
	/// <summary>
	/// Unlock price by index. Indices 1 to 3 and 0 (an unknown name) fall to the default of
	/// 100,000,000. For example, index 9 costs 30,000.
	/// </summary>
	int GetListPersonMoney(int n)
	{
		switch(n)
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
	/// Loops i = 0..12, so indices 1..13, and sets each left portrait's renderer from GetIsLock. A
	/// locked character's left portrait is therefore hidden. The money readout is then refreshed
	/// from the save.
	/// </summary>
	void refreshLock()
	{
		for(int i=0;i<13;i++)
		{
			string name = GetListPerson(i+1);

			GameObject got = GetObjectCharFromString(true , name);

			MeshRenderer mr = got.GetComponent<MeshRenderer>();

			mr.enabled = GetIsLock(name);
		}

		DispScoreMoney(SaveLoad.game.gameMoney);
	}
	/// <summary>
	/// Sets boss mode and saves before loading build index 5, so the next scene reads the picks
	/// from the save.
	/// </summary>
	void OnClickStartGame()
	{
		SaveLoad.game.GameMode = GAMEMODE.GM_BOSS;
		SaveLoad.Save();
		SceneManager.LoadScene(5);
	}


	/// <summary>
	/// Reschedules itself every 0.5 s through Invoke. The blink toggles only while ClickToStartArea
	/// is active, but the chain keeps running while it is inactive.
	/// </summary>
	void InvokeClickToStart()
	{
		if(ClickToStartArea.activeSelf)
		{
			ClickToStart.SetActive(ToggleClickToStart);
			ToggleClickToStart = !ToggleClickToStart;
		}
		Invoke("InvokeClickToStart", 0.5f);
	}



	/// <summary>
	/// Saves in boss mode and returns to build index 0; Escape in Update calls this too.
	/// </summary>
	void OnClickTri()
	{
		SaveLoad.game.GameMode = GAMEMODE.GM_BOSS;
		SaveLoad.Save();
		SceneManager.LoadScene(0);
	}
	
	/// <summary>
	/// Gathers all six slots, but the i &gt;= 2 and j &gt;= 2 test compares only the four boss
	/// slots pairwise, so a player pick never counts as a duplicate. Empty slots are skipped. For
	/// example, Boss1 and Boss3 both "person_knife" match at i=2, j=4 and return true.
	/// </summary>
	bool DupCheck()
	{
		//중복 체크:
		string[] picks = new string[6];
		picks[0] = SaveLoad.game.Player1Char;
		picks[1] = SaveLoad.game.Player2Char;
		picks[2] = SaveLoad.game.Boss1Char;
		picks[3] = SaveLoad.game.Boss2Char;
		picks[4] = SaveLoad.game.Boss3Char;
		picks[5] = SaveLoad.game.Boss4Char;

		for(int i=0;i<6;i++)
		{
			for(int j=0;j<6;j++)
			{

				if( i != j && picks[i] == picks[j] && i >= 2 && j >= 2 && picks[i] != string.Empty)
				{
					Debug.Log("보스 중복 " + i.ToString() + " " + j.ToString());
					return true;
				}

			}
		}
		return false;
	}
	
	void SelectCheck(string charName)
	{
		// In mode 1, one player pick is kept. Player2 is cleared, and Player1 is set to the
		// clicked name whether or not it was empty.
		if(SaveLoad.game.PlayerSelectMode == 1)
		{
			SaveLoad.game.Player2Char = string.Empty;
			if(SaveLoad.game.Player1Char == string.Empty)
			{
				SaveLoad.game.Player1Char = charName;
			}
			else
			{
				SaveLoad.game.Player1Char = charName;
			}


			// DupCheck only sees boss slots, so this clears Player1 only if two boss slots already
			// share a name.
			if(DupCheck())
			{
				SaveLoad.game.Player1Char = string.Empty;
			}
			
		}
		else
		{	//2
			// In any other mode, a click toggles. A new name fills the first empty slot of Player1
			// then Player2, and does nothing when both are full. For example, from both empty:
			// kanu gives P1, zangbi gives P2, and kanu again clears P1, which the next click
			// refills.
			if(SaveLoad.game.Player1Char != charName && SaveLoad.game.Player2Char != charName )
			{
				
				if(SaveLoad.game.Player1Char == string.Empty)
				{
					SaveLoad.game.Player1Char = charName;
				}
				else if(SaveLoad.game.Player2Char == string.Empty)
				{
					SaveLoad.game.Player2Char = charName;
				}
				if(DupCheck())
				{
					SaveLoad.game.Player2Char = string.Empty;
				}
			}
			else
			{				
				// The clicked name is already picked, so its slot is emptied.
				if(SaveLoad.game.Player1Char == charName)
				{
					SaveLoad.game.Player1Char = string.Empty;
				}
				else if(SaveLoad.game.Player2Char == charName)
				{
					SaveLoad.game.Player2Char = string.Empty;
				}

				
				if(DupCheck())
				{
					SaveLoad.game.Player2Char = string.Empty;
				}
			}			
		}
		
	}

	/// <summary>
	/// Walks the boss slots in order and acts on the first match: an empty slot is filled, or a
	/// slot holding the name is cleared. A name in a later slot is cleared only when all earlier
	/// slots are full with other names. With all four full and no match, the click changes nothing.
	/// </summary>
	void SelectCheck2(string charName)
	{
		if(SaveLoad.game.Boss1Char == string.Empty)
		{
			SaveLoad.game.Boss1Char = charName;
			// Undoes the fill when the name already sits in a later slot. For example, Boss1 empty
			// and Boss3 = knife: clicking knife sets Boss1, DupCheck matches slots 2 and 4, and
			// Boss1 is emptied again.
			if(DupCheck())
			{
				SaveLoad.game.Boss1Char = string.Empty;
			}
		}
		else if(SaveLoad.game.Boss1Char == charName)
		{
			SaveLoad.game.Boss1Char = string.Empty;
		}
		else if(SaveLoad.game.Boss2Char == string.Empty)
		{
			SaveLoad.game.Boss2Char = charName;
			if(DupCheck())
			{
				SaveLoad.game.Boss2Char = string.Empty;
			}
		}
		
		else if(SaveLoad.game.Boss2Char == charName)
		{
			SaveLoad.game.Boss2Char = string.Empty;
		}
		else if(SaveLoad.game.Boss3Char == string.Empty)
		{
			SaveLoad.game.Boss3Char = charName;
			if(DupCheck())
			{
				SaveLoad.game.Boss3Char = string.Empty;
			}
		}
		
		else if(SaveLoad.game.Boss3Char == charName)
		{
			SaveLoad.game.Boss3Char = string.Empty;
		}
		else if(SaveLoad.game.Boss4Char == string.Empty)
		{
			SaveLoad.game.Boss4Char = charName;
			if(DupCheck())
			{
				SaveLoad.game.Boss4Char = string.Empty;
			}
		}
		else if(SaveLoad.game.Boss4Char == charName)
		{
			SaveLoad.game.Boss4Char = string.Empty;
		}
	}
	
	
	/// <summary>
	/// Places a marker on the portrait grid. Rows are at y = 182 (three characters), 161 (six) and
	/// 140 (four), and columns are 21 apart starting at x = 18. Boss markers shift 240 to the right
	/// grid. For example, BOSS2 on person_catchman goes to (18+84+240, 161) = (342, 161). An empty
	/// or unknown name leaves the marker where it was.
	/// </summary>
	void VisibleMark(string playerType, GameObject markObj)
	{
		string charName = string.Empty;
		int xShift = 0;
		if(playerType == "PLAYER1")
		{
			charName = SaveLoad.game.Player1Char;
		}
		else if(playerType == "PLAYER2")
		{
			charName = SaveLoad.game.Player2Char;
		}
		else if(playerType == "BOSS1")
		{
			xShift = 240;
			charName = SaveLoad.game.Boss1Char;
		}
		else if(playerType == "BOSS2")
		{
			xShift = 240;
			charName = SaveLoad.game.Boss2Char;
		}
		else if(playerType == "BOSS3")
		{
			xShift = 240;
			charName = SaveLoad.game.Boss3Char;
		}
		else if(playerType == "BOSS4")
		{
			xShift = 240;
			charName = SaveLoad.game.Boss4Char;
		}
		
		if(charName == "person_kanu")
		{
			markObj.transform.localPosition = new Vector3(18+xShift, 182);
		}
		else if(charName == "person_zangbi")
		{
			markObj.transform.localPosition = new Vector3(18+21+xShift, 182);
		}
		else if(charName == "person_joun")
		{
			markObj.transform.localPosition = new Vector3(18+42+xShift, 182);
		}
		else if(charName == "person_japzol")
		{
			markObj.transform.localPosition = new Vector3(18+xShift, 161);
		}
		else if(charName == "person_boo")
		{
			markObj.transform.localPosition = new Vector3(18+21+xShift, 161);
		}
		else if(charName == "person_bow")
		{
			markObj.transform.localPosition = new Vector3(18+42+xShift, 161);
		}
		else if(charName == "person_knife")
		{
			markObj.transform.localPosition = new Vector3(18+63+xShift, 161);
		}
		else if(charName == "person_catchman")
		{
			markObj.transform.localPosition = new Vector3(18+84+xShift, 161);
		}
		else if(charName == "person_horse")
		{
			markObj.transform.localPosition = new Vector3(18+105+xShift, 161);
		}
		else if(charName == "person_seohwang")
		{
			markObj.transform.localPosition = new Vector3(18+xShift, 140);
		}
		else if(charName == "person_huger")
		{
			markObj.transform.localPosition = new Vector3(18+21+xShift, 140);
		}
		else if(charName == "person_hahudon")
		{
			markObj.transform.localPosition = new Vector3(18+42+xShift, 140);
		}
		else if(charName == "person_yupo")
		{
			markObj.transform.localPosition = new Vector3(18+63+xShift, 140);
		}
	}
	
	/// <summary>
	/// Rebuilds the prompts, markers and start button from SaveLoad.game alone, so it can be called
	/// after any change. b1PSelect means the required player slots are filled, and b2PSelect means
	/// all four boss slots are filled.
	/// </summary>
	void ViewCharMsgSelect()
	{
		bool b1PSelect = false;
		bool b2PSelect = false;
		
		//초기화
		MsgSelect1P.SetActive(false);
		MsgSelect2P.SetActive(false);
		MsgSelect1PAI.SetActive(false);
		MarkStartBtn.SetActive(false);


		// 메세지 출력
		if(SaveLoad.game.PlayerSelectMode == 1)
		{
			//1인용인경우 -> 1P만 고르고 있는지 안고르고 있는지
			if(SaveLoad.game.Player1Char == string.Empty)
			{
				Debug.Log("1P골라라");
				MsgSelect1P.SetActive(true);
			}
			else
			{
				b1PSelect = true;
			}
		}
		else
		{
			//2인용인 경우 -> 2P 까지만 고르고 있는지 안 고르고 있는지
			if(SaveLoad.game.Player1Char != string.Empty && SaveLoad.game.Player2Char != string.Empty)
			{
				b1PSelect = true;
			}
			else if(SaveLoad.game.Player1Char != string.Empty && SaveLoad.game.Player2Char == string.Empty)
			{
				//여기는 1인용 2P인경우랑 2인용 둘다 있다.
				if(SaveLoad.game.IsPlayer2AI)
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
				MsgSelect1P.SetActive(true);
			}
		}
		
		//마크 출력
		MarkSelect1P.SetActive(false);
		MarkSelect2P.SetActive(false);
		MarkSelect1PAI.SetActive(false);
		// 1P 마크 출력
		if(SaveLoad.game.Player1Char != string.Empty)
		{
			Debug.Log("마크 1P");
			MarkSelect1P.SetActive(true);
			VisibleMark("PLAYER1", MarkSelect1P);
		}
		// Player2's marker follows IsPlayer2AI, so an AI pick uses the AI marker.
		if(SaveLoad.game.Player2Char != string.Empty)
		{
			if(SaveLoad.game.IsPlayer2AI)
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
		
		//보스들
		MsgSelect1Boss1.SetActive(false);
		MsgSelect1Boss2.SetActive(false);
		MsgSelect1Boss3.SetActive(false);
		MsgSelect1Boss4.SetActive(false);


		MarkSelectBoss1.SetActive(false);
		MarkSelectBoss2.SetActive(false);
		MarkSelectBoss3.SetActive(false);
		MarkSelectBoss4.SetActive(false);
		
		
		DiamondBoss1.SetActive(false);
		DiamondBoss2.SetActive(false);
		DiamondBoss3.SetActive(false);
		DiamondBoss4.SetActive(false);
		// 보스 버튼을 출력할지 안할지
		if(b1PSelect)
		{
			// Boss completeness is checked only once the players are done; otherwise b2PSelect
			// stays false.
			if(SaveLoad.game.Boss1Char != string.Empty && SaveLoad.game.Boss2Char != string.Empty && SaveLoad.game.Boss3Char != string.Empty && SaveLoad.game.Boss4Char != string.Empty)
			{
				b2PSelect = true;
			}
		}
		
		//보스 마크들 출력
		if(SaveLoad.game.Boss1Char != string.Empty)
		{
			Debug.Log("보스마크 1");
			MarkSelectBoss1.SetActive(true);
			DiamondBoss1.SetActive(true);
			VisibleMark("BOSS1", MarkSelectBoss1);
		}
		if(SaveLoad.game.Boss2Char != string.Empty)
		{
			Debug.Log("보스마크 2");
			MarkSelectBoss2.SetActive(true);
			DiamondBoss2.SetActive(true);
			VisibleMark("BOSS2", MarkSelectBoss2);
		}
		if(SaveLoad.game.Boss3Char != string.Empty)
		{
			Debug.Log("보스마크 3");
			MarkSelectBoss3.SetActive(true);
			DiamondBoss3.SetActive(true);
			VisibleMark("BOSS3", MarkSelectBoss3);
		}
		if(SaveLoad.game.Boss4Char != string.Empty)
		{
			Debug.Log("보스마크 4");
			MarkSelectBoss4.SetActive(true);
			DiamondBoss4.SetActive(true);
			VisibleMark("BOSS4", MarkSelectBoss4);
		}
		
		
		// The start button appears only when the players and all four bosses are picked.
		if(b1PSelect && b2PSelect)
		{
			Debug.Log("스타트 해라");
			//준비완료 화면 출력
			MarkStartBtn.SetActive(true);
		}
		
	}



	/// <summary>
	/// Does the same as OnClickStartGame: saves boss mode, then loads build index 5.
	/// </summary>
	void StartToGame()
	{
		SaveLoad.game.GameMode = GAMEMODE.GM_BOSS;
		SaveLoad.Save();
		SceneManager.LoadScene(5);
	}

	void OnClickLockYes()
	{
		// The test is strictly greater, so money equal to the price does not unlock. For example,
		// 10,000 against a price of 10,000 fails, while 10,001 unlocks and leaves 1. The save and
		// the redraw happen only on success.
		if(SaveLoad.game.gameMoney > mUnlockPrice)
		{
			SaveLoad.game.gameMoney -= mUnlockPrice;
			SetUnLock(mUnlockPerson);
			SaveLoad.Save();
			refreshLock();
		}
		
		// The window closes whether or not the purchase went through.
		ShowUnlockWin(false);
	}
	void OnClickLockNo()
	{
		ShowUnlockWin(false);
	}

	void OnClickChar(bool IsLeft, string sPerson)
	{
		// Portrait clicks are ignored while the unlock window is open, so the remembered name and
		// price cannot change mid-purchase.
		if(UnLockWin.activeSelf)
			return;

		// "person_random" takes the empty branch, so clicking the random portrait does nothing.
		if(sPerson == "person_random")
		{
			
		}
		else
		{
			GameObject got = GetObjectCharFromString(IsLeft , sPerson);
			MeshRenderer mr = got.GetComponent<MeshRenderer>();
			
			
			// A visible renderer counts as unlocked. A left click edits the player slots and a
			// right click the boss slots, then the screen is redrawn.
			if(mr.enabled == true)
			{
				if(IsLeft)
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
				// A locked portrait looks up its price through its index and stores the name and
				// price for OnClickLockYes before opening the window.
				int n = GetListPerson(sPerson);
				int p = GetListPersonMoney(n);
				mUnlockPerson = sPerson;
				mUnlockPrice = p;
				ShowUnlockWin(true, p, sPerson);
			}
		}		
	}

	
	/// <summary>
	/// Left-grid handlers, one per portrait, each binding its fixed character name with IsLeft =
	/// true.
	/// </summary>
	void OnClickLeftkanu()
	{
		OnClickChar(true , "person_kanu");
	}
	void OnClickLeftzangbi()
	{
		OnClickChar(true , "person_zangbi");
	}
	void OnClickLeftjoun()
	{
		OnClickChar(true , "person_joun");
	}
	void OnClickLeftjapzol()
	{
		OnClickChar(true , "person_japzol");
	}
	void OnClickLeftboo()
	{
		OnClickChar(true , "person_boo");
	}
	void OnClickLeftbow()
	{
		OnClickChar(true , "person_bow");
	}
	void OnClickLeftknife()
	{
		OnClickChar(true , "person_knife");
	}
	void OnClickLeftcatchman()
	{
		OnClickChar(true , "person_catchman");
	}
	void OnClickLefthorse()
	{
		OnClickChar(true , "person_horse");
	}
	void OnClickLeftseohwang()
	{
		OnClickChar(true , "person_seohwang");
	}
	void OnClickLefthuger()
	{
		OnClickChar(true , "person_huger");
	}
	void OnClickLefthahudon()
	{
		OnClickChar(true , "person_hahudon");
	}
	void OnClickLeftyupo()
	{
		OnClickChar(true , "person_yupo");
	}
	void OnClickLeftrandom()
	{
		OnClickChar(true , "person_random");
	}



	/// <summary>
	/// Right-grid handlers, the same as the left ones but with IsLeft = false, so picks go to the
	/// boss slots.
	/// </summary>
	void OnClickRightkanu()
	{
		OnClickChar(false , "person_kanu");
	}
	void OnClickRightzangbi()
	{
		OnClickChar(false , "person_zangbi");
	}
	void OnClickRightjoun()
	{
		OnClickChar(false , "person_joun");
	}
	void OnClickRightjapzol()
	{
		OnClickChar(false , "person_japzol");
	}
	void OnClickRightboo()
	{
		OnClickChar(false , "person_boo");
	}
	void OnClickRightbow()
	{
		OnClickChar(false , "person_bow");
	}
	void OnClickRightknife()
	{
		OnClickChar(false , "person_knife");
	}
	void OnClickRightcatchman()
	{
		OnClickChar(false , "person_catchman");
	}
	void OnClickRighthorse()
	{
		OnClickChar(false , "person_horse");
	}
	void OnClickRightseohwang()
	{
		OnClickChar(false , "person_seohwang");
	}
	void OnClickRighthuger()
	{
		OnClickChar(false , "person_huger");
	}
	void OnClickRighthahudon()
	{
		OnClickChar(false , "person_hahudon");
	}
	void OnClickRightyupo()
	{
		OnClickChar(false , "person_yupo");
	}
	void OnClickRightrandom()
	{
		OnClickChar(false , "person_random");
	}
	// Update is called once per frame
	void Update () 
	{
		// Escape goes back the same way as the tri button: it saves in boss mode and loads build
		// index 0.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnClickTri();
		}
	}
}
