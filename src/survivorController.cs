/*
 * Drives a character-select screen where players pick fighters for two player slots and four boss
 * slots, and can buy locked characters with saved money. Start caches scene objects by child name
 * under baseSprParent and plays a zero-length fade-in. It then calls refreshLock and
 * ViewCharMsgSelect to draw lock state, the money counter and the prompts from the loaded save.
 * Clicks go through OnClickChar, which either records a choice with SelectCheck or SelectCheck2
 * (validated by DupCheck) or opens the unlock dialog, whose Yes handler spends money and calls
 * SetUnLock. All selection, lock and money state lives in the shared SaveLoad.game object, which
 * is saved before the scene switches to build index 5 or 0.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class survivorController : MonoBehaviour {
	
	private bool Is_GoingGame = false;

	/// <summary>
	/// Scene object whose tk2dTextMesh is fetched into mTextMesh near the end of Start, so it must
	/// be assigned in the Inspector or Start throws at that point.
	/// </summary>
	public GameObject mTextMeshObj;
	tk2dTextMesh mTextMesh;

	/// <summary>
	/// Root for the lookups in Start: SelectPlayer and TriBtnArea are found directly under it, and
	/// nearly every other cached object is found beneath SelectPlayer, so all of them depend on
	/// this Inspector reference.
	/// </summary>
	public GameObject baseSprParent;
	
	GameObject SelectPlayer;
	
	/// <summary>
	/// Msg objects are prompts telling which slot to fill next; Mark objects are markers that
	/// VisibleMark moves over the chosen character, and MarkStartBtn is shown only once the player
	/// slots are complete.
	/// </summary>
	GameObject MsgSelect1P;
	GameObject MsgSelect2P;
	GameObject MsgSelect1PAI;
	GameObject MsgSelect1Boss1;
	GameObject MsgSelect1Boss2;
	GameObject MsgSelect1Boss3;
	GameObject MsgSelect1Boss4;
	GameObject MarkStartBtn;
	GameObject MarkSelect1P;
	GameObject MarkSelect2P;
	GameObject MarkSelect1PAI;
	GameObject MarkSelectBoss1;
	GameObject MarkSelectBoss2;
	GameObject MarkSelectBoss3;
	GameObject MarkSelectBoss4;
	
	GameObject DiamondBoss1;
	GameObject DiamondBoss2;
	GameObject DiamondBoss3;
	GameObject DiamondBoss4;
	
	/// <summary>
	/// Portraits of the left grid (player picks) and, below, the right grid (boss picks);
	/// GetObjectChar maps roster indices 1 to 13 onto them, and each portrait's
	/// MeshRenderer.enabled flag is what OnClickChar reads as selectable.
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
	
	/// <summary>
	/// Purchase dialog: lock_char shows the offered character's sprite and the M digits show its
	/// price.
	/// </summary>
	GameObject UnLockWin;
	GameObject lock_char;
	
	/// <summary>
	/// Ten-digit readouts written most significant digit first: M1 to M10 hold the price for
	/// DispMoney, S1 to S10 under SCORES hold the saved money for DispScoreMoney.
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

	/// <summary>
	/// Blink state flipped on each InvokeClickToStart call while the area is active.
	/// </summary>
	bool ToggleClickToStart;

	void Start () {
		// Guarantees SaveLoad.game exists before SaveLoad.Load runs and before the many reads of
		// it below.
		if( SaveLoad.game == null)
		{
			SaveLoad.game =  new Game();
			Debug.Log( "널2" + SaveLoad.game.gameMoney);
		}

		SaveLoad.Load();

		Debug.Log( "MONEY:" + SaveLoad.game.gameMoney);

		// Each lookup is by exact child name; if a child is renamed or missing, FindChild returns
		// null and .gameObject throws, so Start stops before the screen is set up.
		SelectPlayer = baseSprParent.transform.FindChild( "SelectPlayer").gameObject;

		TriBtnArea = baseSprParent.transform.FindChild( "TriBtnArea").gameObject;

		MsgSelect1P = SelectPlayer.transform.FindChild( "MsgSelect1P").gameObject;
		MsgSelect2P = SelectPlayer.transform.FindChild( "MsgSelect2P").gameObject;
		MsgSelect1PAI = SelectPlayer.transform.FindChild( "MsgSelect1PAI").gameObject;
		MsgSelect1Boss1 = SelectPlayer.transform.FindChild( "MsgSelect1Boss1").gameObject;
		MsgSelect1Boss2 = SelectPlayer.transform.FindChild( "MsgSelect1Boss2").gameObject;
		MsgSelect1Boss3 = SelectPlayer.transform.FindChild( "MsgSelect1Boss3").gameObject;
		MsgSelect1Boss4 = SelectPlayer.transform.FindChild( "MsgSelect1Boss4").gameObject;
		MarkStartBtn = SelectPlayer.transform.FindChild( "MarkStartBtn").gameObject;
		MarkSelect1P = SelectPlayer.transform.FindChild( "MarkSelect1P").gameObject;
		MarkSelect2P = SelectPlayer.transform.FindChild( "MarkSelect2P").gameObject;
		MarkSelect1PAI = SelectPlayer.transform.FindChild( "MarkSelect1PAI").gameObject;
		MarkSelectBoss1 = SelectPlayer.transform.FindChild( "MarkSelectBoss1").gameObject;
		MarkSelectBoss2 = SelectPlayer.transform.FindChild( "MarkSelectBoss2").gameObject;
		MarkSelectBoss3 = SelectPlayer.transform.FindChild( "MarkSelectBoss3").gameObject;
		MarkSelectBoss4 = SelectPlayer.transform.FindChild( "MarkSelectBoss4").gameObject;
		
		DiamondBoss1 = SelectPlayer.transform.FindChild( "DiamondBoss1").gameObject;
		DiamondBoss2 = SelectPlayer.transform.FindChild( "DiamondBoss2").gameObject;
		DiamondBoss3 = SelectPlayer.transform.FindChild( "DiamondBoss3").gameObject;
		DiamondBoss4 = SelectPlayer.transform.FindChild( "DiamondBoss4").gameObject;
		
		LEFT_kanu = SelectPlayer.transform.FindChild( "LEFT_kanu").gameObject;
		LEFT_zangbi = SelectPlayer.transform.FindChild( "LEFT_zangbi").gameObject;
		LEFT_joun = SelectPlayer.transform.FindChild( "LEFT_joun").gameObject;
		LEFT_japzol = SelectPlayer.transform.FindChild( "LEFT_japzol").gameObject;
		LEFT_boo = SelectPlayer.transform.FindChild( "LEFT_boo").gameObject;
		LEFT_bow = SelectPlayer.transform.FindChild( "LEFT_bow").gameObject;
		LEFT_knife = SelectPlayer.transform.FindChild( "LEFT_knife").gameObject;
		LEFT_catchman = SelectPlayer.transform.FindChild( "LEFT_catchman").gameObject;
		LEFT_horse = SelectPlayer.transform.FindChild( "LEFT_horse").gameObject;
		LEFT_seohwang = SelectPlayer.transform.FindChild( "LEFT_seohwang").gameObject;
		LEFT_huger = SelectPlayer.transform.FindChild( "LEFT_huger").gameObject;
		LEFT_hahudon = SelectPlayer.transform.FindChild( "LEFT_hahudon").gameObject;
		LEFT_yupo = SelectPlayer.transform.FindChild( "LEFT_yupo").gameObject;
		LEFT_random = SelectPlayer.transform.FindChild( "LEFT_random").gameObject;
		
		RIGHT_kanu = SelectPlayer.transform.FindChild( "RIGHT_kanu").gameObject;
		RIGHT_zangbi = SelectPlayer.transform.FindChild( "RIGHT_zangbi").gameObject;
		RIGHT_joun = SelectPlayer.transform.FindChild( "RIGHT_joun").gameObject;
		RIGHT_japzol = SelectPlayer.transform.FindChild( "RIGHT_japzol").gameObject;
		RIGHT_boo = SelectPlayer.transform.FindChild( "RIGHT_boo").gameObject;
		RIGHT_bow = SelectPlayer.transform.FindChild( "RIGHT_bow").gameObject;
		RIGHT_knife = SelectPlayer.transform.FindChild( "RIGHT_knife").gameObject;
		RIGHT_catchman = SelectPlayer.transform.FindChild( "RIGHT_catchman").gameObject;
		RIGHT_horse = SelectPlayer.transform.FindChild( "RIGHT_horse").gameObject;
		RIGHT_seohwang = SelectPlayer.transform.FindChild( "RIGHT_seohwang").gameObject;
		RIGHT_huger = SelectPlayer.transform.FindChild( "RIGHT_huger").gameObject;
		RIGHT_hahudon = SelectPlayer.transform.FindChild( "RIGHT_hahudon").gameObject;
		RIGHT_yupo = SelectPlayer.transform.FindChild( "RIGHT_yupo").gameObject;
		RIGHT_random = SelectPlayer.transform.FindChild( "RIGHT_random").gameObject;

		UnLockWin = SelectPlayer.transform.FindChild( "UnLockWin").gameObject;
		// lock_char and the M digits live inside UnLockWin rather than directly under
		// SelectPlayer.
		lock_char = UnLockWin.transform.FindChild( "lock_char").gameObject;

		MoneyUI_M0 = UnLockWin.transform.FindChild( "M0").gameObject;
		MoneyUI_M1 = UnLockWin.transform.FindChild( "M1").gameObject;
		MoneyUI_M2 = UnLockWin.transform.FindChild( "M2").gameObject;
		MoneyUI_M3 = UnLockWin.transform.FindChild( "M3").gameObject;
		MoneyUI_M4 = UnLockWin.transform.FindChild( "M4").gameObject;
		MoneyUI_M5 = UnLockWin.transform.FindChild( "M5").gameObject;
		MoneyUI_M6 = UnLockWin.transform.FindChild( "M6").gameObject;
		MoneyUI_M7 = UnLockWin.transform.FindChild( "M7").gameObject;
		MoneyUI_M8 = UnLockWin.transform.FindChild( "M8").gameObject;
		MoneyUI_M9 = UnLockWin.transform.FindChild( "M9").gameObject;
		MoneyUI_M10 = UnLockWin.transform.FindChild( "M10").gameObject;

		// The S digits sit under their own SCORES container.
		GameObject SCOREs = SelectPlayer.transform.FindChild( "SCORES").gameObject;
		MoneyUI_S1 = SCOREs.transform.FindChild( "S1").gameObject;
		MoneyUI_S2 = SCOREs.transform.FindChild( "S2").gameObject;
		MoneyUI_S3 = SCOREs.transform.FindChild( "S3").gameObject;
		MoneyUI_S4 = SCOREs.transform.FindChild( "S4").gameObject;
		MoneyUI_S5 = SCOREs.transform.FindChild( "S5").gameObject;
		MoneyUI_S6 = SCOREs.transform.FindChild( "S6").gameObject;
		MoneyUI_S7 = SCOREs.transform.FindChild( "S7").gameObject;
		MoneyUI_S8 = SCOREs.transform.FindChild( "S8").gameObject;
		MoneyUI_S9 = SCOREs.transform.FindChild( "S9").gameObject;
		MoneyUI_S10 = SCOREs.transform.FindChild( "S10").gameObject;

		// Entry transition with zero duration and the Fade shader; the three Update calls follow
		// the assignments so the new values are applied before TransitionEnter starts it.
		Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.DurationEnter = 0f;
		Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionShaderEnter = Com.LuisPedroFonseca.ProCamera2D.TransitionsFXShaders.Fade;

		Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
		Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties();
		Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders();
		Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTransitionsFX.Instance.TransitionEnter();

		// Default visibility: only the 1P prompt on, all markers, diamonds and the unlock dialog
		// off. ViewCharMsgSelect at the end recomputes prompts and player markers from the saved
		// picks, so a save that already holds selections overrides this.
		TriBtnArea.SetActive( true);

		MsgSelect1P.SetActive( true);
		MsgSelect2P.SetActive( false);
		MsgSelect1PAI.SetActive( false);
		MarkStartBtn.SetActive( false);
		MsgSelect1Boss1.SetActive( false);
		MsgSelect1Boss2.SetActive( false);
		MsgSelect1Boss3.SetActive( false);
		MsgSelect1Boss4.SetActive( false);
		
		MarkSelect1P.SetActive( false);
		MarkSelect2P.SetActive( false);
		MarkSelect1PAI.SetActive( false);
		MarkSelectBoss1.SetActive( false);
		MarkSelectBoss2.SetActive( false);
		MarkSelectBoss3.SetActive( false);
		MarkSelectBoss4.SetActive( false);
		
		DiamondBoss1.SetActive( false);
		DiamondBoss2.SetActive( false);
		DiamondBoss3.SetActive( false);
		DiamondBoss4.SetActive( false);
		
		UnLockWin.SetActive( false);

		mTextMesh = mTextMeshObj.GetComponent<tk2dTextMesh>();

		// Must run after the lookups above; it sets portrait renderers from the save and draws the
		// money counter.
		refreshLock();

		ViewCharMsgSelect();
	}

	/// <summary>
	/// A digit 0 to 9 selects the sprite named score_txt_0 to score_txt_9.
	/// </summary>
	void DispScoreSpr( GameObject o, int n)
	{
		tk2dSprite sp = o.GetComponent<tk2dSprite>();

		sp.SetSprite( "score_txt_" + n);
	}

	/// <summary>
	/// Splits n into ten decimal digits by repeated division and remainder, writing S1 (billions)
	/// through S10 (units) with leading zeros. Values at or above 1,000,000,000 are clamped to
	/// exactly that, showing 1 and nine zeros. Example: 1234567 gives S1 to S10 =
	/// 0,0,0,1,2,3,4,5,6,7.
	/// </summary>
	public void DispScoreMoney( int n)
	{
		if( n >= 1000000000)
		{
			n = 1000000000;
		}

		DispScoreSpr( MoneyUI_S1, n / 1000000000);
		n = n % 1000000000;
		DispScoreSpr( MoneyUI_S2, n / 100000000);
		n = n % 100000000;
		DispScoreSpr( MoneyUI_S3, n / 10000000);
		n = n % 10000000;
		DispScoreSpr( MoneyUI_S4, n / 1000000);
		n = n % 1000000;
		DispScoreSpr( MoneyUI_S5, n / 100000);
		n = n % 100000;
		DispScoreSpr( MoneyUI_S6, n / 10000);
		n = n % 10000;
		DispScoreSpr( MoneyUI_S7, n / 1000);
		n = n % 1000;
		DispScoreSpr( MoneyUI_S8, n / 100);
		n = n % 100;
		// By now n is below 100, so n / 10 is the tens digit and n % 10 the units.
		DispScoreSpr( MoneyUI_S9, n / 10);
		DispScoreSpr( MoneyUI_S10, n % 10);
	}

	void DispNumber( GameObject o, int n)
	{
		tk2dSprite sp = o.GetComponent<tk2dSprite>();

		sp.SetSprite( "score_txt_" + n);
	}

	/// <summary>
	/// Same clamp and ten-digit split as DispScoreMoney, but writes the dialog's M1 to M10; a price
	/// of 30000 shows as 0000030000.
	/// </summary>
	public void DispMoney( int n)
	{
		if( n >= 1000000000)
		{
			n = 1000000000;
		}
		DispNumber( MoneyUI_M1, n / 1000000000);
		n = n % 1000000000;
		DispNumber( MoneyUI_M2, n / 100000000);
		n = n % 100000000;
		DispNumber( MoneyUI_M3, n / 10000000);
		n = n % 10000000;
		DispNumber( MoneyUI_M4, n / 1000000);
		n = n % 1000000;
		DispNumber( MoneyUI_M5, n / 100000);
		n = n % 100000;
		DispNumber( MoneyUI_M6, n / 10000);
		n = n % 10000;
		DispNumber( MoneyUI_M7, n / 1000);
		n = n % 1000;
		DispNumber( MoneyUI_M8, n / 100);
		n = n % 100;
		DispNumber( MoneyUI_M9, n / 10);
		DispNumber( MoneyUI_M10, n % 10);
	}

	/// <summary>
	/// Hiding needs no other arguments. Showing drops the first seven characters of sPerson, the
	/// person_ prefix, to build the sprite name, so person_horse gives mecha_ui_horse; the price
	/// digits are drawn before the dialog becomes visible.
	/// </summary>
	void ShowUnlockWin( bool bShow, int money = 0, string sPerson = "")
	{
		if( bShow)
		{
			string sName = "mecha_ui_" + sPerson.Substring( 7);
			tk2dSprite sp = lock_char.GetComponent<tk2dSprite>();
			sp.SetSprite( sName);
			DispMoney( money);
		}

		UnLockWin.SetActive( bShow);
	}

	/// <summary>
	/// Maps a roster index to its left or right portrait, 1 kanu through 13 yupo, in the same order
	/// as GetListPerson; any other index returns LEFT_random whichever side is asked.
	/// </summary>
	GameObject GetObjectChar( bool IsLeft, int n)
	{
		switch( n)
		{
		case 1: return IsLeft ? LEFT_kanu: RIGHT_kanu;
		case 2: return IsLeft ? LEFT_zangbi: RIGHT_zangbi;
		case 3: return IsLeft ? LEFT_joun: RIGHT_joun;
		case 4: return IsLeft ? LEFT_japzol: RIGHT_japzol;
		case 5: return IsLeft ? LEFT_boo: RIGHT_boo;
		case 6: return IsLeft ? LEFT_bow: RIGHT_bow;
		case 7: return IsLeft ? LEFT_knife: RIGHT_knife;
		case 8: return IsLeft ? LEFT_catchman: RIGHT_catchman;
		case 9: return IsLeft ? LEFT_horse: RIGHT_horse;
		case 10: return IsLeft ? LEFT_seohwang: RIGHT_seohwang;
		case 11: return IsLeft ? LEFT_huger: RIGHT_huger;
		case 12: return IsLeft ? LEFT_hahudon: RIGHT_hahudon;
		case 13: return IsLeft ? LEFT_yupo: RIGHT_yupo;
		default: return LEFT_random;
		}
	}

	/// <summary>
	/// Name-to-portrait lookup built on GetObjectChar; an unrecognised name, person_random
	/// included, falls back to index 13, the yupo portrait.
	/// </summary>
	GameObject GetObjectCharFromString(bool IsLeft, string name)
	{
		switch( name)
		{
		case "person_kanu": 	return GetObjectChar( IsLeft, 1);
		case "person_zangbi":	return GetObjectChar( IsLeft, 2);
		case "person_joun":		return GetObjectChar( IsLeft, 3);
		case "person_japzol":	return GetObjectChar( IsLeft, 4);
		case "person_boo":		return GetObjectChar( IsLeft, 5);
		case "person_bow":		return GetObjectChar( IsLeft, 6);
		case "person_knife":	return GetObjectChar( IsLeft, 7);
		case "person_catchman":	return GetObjectChar( IsLeft, 8);
		case "person_horse":	return GetObjectChar( IsLeft, 9);
		case "person_seohwang":	return GetObjectChar( IsLeft, 10);
		case "person_huger":	return GetObjectChar( IsLeft, 11);
		case "person_hahudon":	return GetObjectChar( IsLeft, 12);
		case "person_yupo":		return GetObjectChar( IsLeft, 13);
		default:				return GetObjectChar( IsLeft, 13);
		}
	}

	/// <summary>
	/// Returns true only when the saved lock_ field for that character holds the character's own
	/// name, which is exactly what SetUnLock writes; unknown names return false. refreshLock copies
	/// this result into the portrait's renderer.
	/// </summary>
	bool GetIsLock(string name)
	{
		switch( name)
		{
		case "person_kanu": 	return ( SaveLoad.game.lock_kanu == name ? true: false);
		case "person_zangbi":	return ( SaveLoad.game.lock_zangbi == name ? true: false);
		case "person_joun":		return ( SaveLoad.game.lock_joun == name ? true: false);
		case "person_japzol":	return ( SaveLoad.game.lock_japzol == name ? true: false);
		case "person_boo":		return ( SaveLoad.game.lock_boo == name ? true: false);
		case "person_bow":		return ( SaveLoad.game.lock_bow == name ? true: false);
		case "person_knife":	return ( SaveLoad.game.lock_knife == name ? true: false);
		case "person_catchman":	return ( SaveLoad.game.lock_catchman == name ? true: false);
		case "person_horse":	return ( SaveLoad.game.lock_horse == name ? true: false);
		case "person_seohwang":	return ( SaveLoad.game.lock_seohwang == name ? true: false);
		case "person_huger":	return ( SaveLoad.game.lock_huger == name ? true: false);
		case "person_hahudon":	return ( SaveLoad.game.lock_hahudon == name ? true: false);
		case "person_yupo":		return ( SaveLoad.game.lock_yupo == name ? true: false);
		default:				return false;
		}
	}

	/// <summary>
	/// Records a purchase by storing the name in its matching lock_ field of SaveLoad.game; unknown
	/// names change nothing, and the caller saves afterwards.
	/// </summary>
	void SetUnLock(string name)
	{
		switch( name)
		{
		case "person_kanu": 	SaveLoad.game.lock_kanu = name; break;
		case "person_zangbi":	SaveLoad.game.lock_zangbi = name; break;
		case "person_joun":		SaveLoad.game.lock_joun = name; break;
		case "person_japzol":	SaveLoad.game.lock_japzol = name; break;
		case "person_boo":		SaveLoad.game.lock_boo = name; break;
		case "person_bow":		SaveLoad.game.lock_bow = name; break;
		case "person_knife":	SaveLoad.game.lock_knife = name; break;
		case "person_catchman":	SaveLoad.game.lock_catchman = name; break;
		case "person_horse":	SaveLoad.game.lock_horse = name; break;
		case "person_seohwang":	SaveLoad.game.lock_seohwang = name; break;
		case "person_huger":	SaveLoad.game.lock_huger = name; break;
		case "person_hahudon":	SaveLoad.game.lock_hahudon = name; break;
		case "person_yupo":		SaveLoad.game.lock_yupo = name; break;
		}
	}

	/// <summary>
	/// Roster order shared by refreshLock, GetObjectChar and GetListPersonMoney: indices 1 to 13,
	/// string.Empty for anything else.
	/// </summary>
	string GetListPerson(int n)
	{
		switch( n)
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
		}

		return string.Empty;
	}

	/// <summary>
	/// Inverse of GetListPerson(int); unknown names, person_random included, give 0.
	/// </summary>
	int GetListPerson(string sPerson)
	{
		switch( sPerson)
		{
		case "person_kanu": 	return 1;
		case "person_zangbi":	return 2;
		case "person_joun":		return 3;
		case "person_japzol":	return 4;
		case "person_boo":		return 5;
		case "person_bow":		return 6;
		case "person_knife":	return 7;
		case "person_catchman":	return 8;
		case "person_horse":	return 9;
		case "person_seohwang":	return 10;
		case "person_huger":	return 11;
		case "person_hahudon":	return 12;
		case "person_yupo":		return 13;
		default:				return 0;
		}
	}
	
	/// <summary>
	/// Unlock price by roster index: 10000 for 4 to 8, 30000 for 9, 50000 for 10 to 12, 100000 for
	/// 13, and 100000000 for 1 to 3 or any other index. Example: person_seohwang is index 10, so
	/// 50000.
	/// </summary>
	int GetListPersonMoney(int n)
	{
		switch( n)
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
	/// Walks indices 1 to 13 and enables each left portrait's MeshRenderer only when GetIsLock
	/// reports the saved unlock, so hidden portraits are the ones OnClickChar offers for purchase.
	/// Only LEFT_ objects are touched; right portraits keep whatever renderer state they already
	/// have. It ends by redrawing the money counter, which callers that change gameMoney rely on.
	/// </summary>
	void refreshLock()
	{
		for( int i = 0; i < 13; i++)
		{
			string ss = GetListPerson( i + 1);
			
			GameObject obj = GetObjectCharFromString( true, ss);
			{
				MeshRenderer mr = obj.GetComponent<MeshRenderer>();
				mr.enabled = GetIsLock( ss);
			}
		}

		DispScoreMoney( SaveLoad.game.gameMoney);
	}

	/// <summary>
	/// Stores game mode 3 and saves before loading build index 5, so the saved data matches the
	/// current selections when that scene starts.
	/// </summary>
	void OnClickStartGame()
	{
		SaveLoad.game.GameMode = 3;
		SaveLoad.Save();
		SceneManager.LoadScene(5);
	}

	/// <summary>
	/// Flips ClickToStart's visibility on each call while ClickToStartArea is active, and
	/// reschedules itself half a second later in every case, so once started it keeps running even
	/// while the area is hidden.
	/// </summary>
	void InvokeClickToStart()
	{
		if( ClickToStartArea.activeSelf)
		{
			ClickToStart.SetActive( ToggleClickToStart);
			ToggleClickToStart = !ToggleClickToStart;
		}
		
		Invoke( "InvokeClickToStart", 0.5f);
	}

	/// <summary>
	/// Same save step as OnClickStartGame but loads build index 0; Update also calls this on
	/// Escape.
	/// </summary>
	void OnClickTri()
	{
		SaveLoad.game.GameMode = 3;
		SaveLoad.Save();
		SceneManager.LoadScene(0);
	}

	/// <summary>
	/// Compares every ordered pair of the six slots (P1, P2, Boss1 to Boss4). No two slots may
	/// share kanu, zangbi, joun, seohwang, huger, hahudon or yupo, and no two boss slots (indices 2
	/// to 5) may share any non-empty name. Example: Player1Char and Boss1Char both person_bow pass,
	/// since pair 0,2 is not all-boss, but Boss1Char and Boss2Char both person_bow fail on pair
	/// 2,3.
	/// </summary>
	bool DupCheck()
	{
		string[] values = new string[6];
		values[0] = SaveLoad.game.Player1Char;
		values[1] = SaveLoad.game.Player2Char;
		values[2] = SaveLoad.game.Boss1Char;
		values[3] = SaveLoad.game.Boss2Char;
		values[4] = SaveLoad.game.Boss3Char;
		values[5] = SaveLoad.game.Boss4Char;
		
		for( int i = 0; i < 6; i++)
		{
			for( int j = 0; j < 6; j++)
			{
				if( i != j)
				{
					if( values[i] == values[j])
					{
						if( values[i] == "person_kanu" ||
						    values[i] == "person_zangbi" ||
						    values[i] == "person_joun" ||
						    values[i] == "person_seohwang" ||
						    values[i] == "person_huger" ||
						    values[i] == "person_hahudon" ||
						    values[i] == "person_yupo")
						{
							Debug.Log( "보스 중복 " + i + " " + j);
							return true;
						}
					}

					// The string.Empty test keeps unfilled boss slots from matching each other.
					if( values[i] == values[j] &&i >= 2 && j >= 2 && values[i] != string.Empty)
					{
						//-- 보스는 중복 불가
						Debug.Log( "보스 중복 " + i + " " + j);
						return true;
					}
				}
			}
		}
		
		
		return false;
	}
	
	/// <summary>
	/// Applies a left-grid click to the player slots. In PlayerSelectMode 1 the click always
	/// replaces Player1Char and clears Player2Char, and the pick is undone if DupCheck reports a
	/// clash. In other modes a new name fills the first empty player slot, while a name already
	/// held is cleared, toggling it off.
	/// </summary>
	void SelectCheck( string charName)
	{
		if( SaveLoad.game.PlayerSelectMode == 1)
		{
			SaveLoad.game.Player2Char = string.Empty;
			
			if( SaveLoad.game.Player1Char == string.Empty)
			{
				SaveLoad.game.Player1Char = charName;
			}
			else
			{
				SaveLoad.game.Player1Char = charName;						
			}
			
			if( DupCheck() == true)
			{
				SaveLoad.game.Player1Char = string.Empty;
			}
		}
		else
		{
			// With both slots already full and a new name, neither slot is assigned.
			if( SaveLoad.game.Player1Char != charName && SaveLoad.game.Player2Char != charName)
			{
				if( SaveLoad.game.Player1Char == string.Empty)
				{
					SaveLoad.game.Player1Char = charName;
				}
				else if( SaveLoad.game.Player2Char == string.Empty)
				{
					SaveLoad.game.Player2Char = charName;
				}
				
				// Rolls back the slot that received the name; when neither slot was assigned, an
				// existing clash clears Player2Char instead.
				if( DupCheck() == true)
				{
					if( SaveLoad.game.Player1Char == charName)
					{
						SaveLoad.game.Player1Char = string.Empty;
					}
					else
					{
						SaveLoad.game.Player2Char = string.Empty;
					}
				}
			}
			else
			{						
				// Deselects the clicked character, checking Player1Char first. Example: P1 kanu
				// and P2 empty, clicking kanu empties P1, and ViewCharMsgSelect then shows the 1P
				// prompt again.
				if( SaveLoad.game.Player1Char == charName)
				{
					SaveLoad.game.Player1Char = string.Empty;
				}
				else if( SaveLoad.game.Player2Char == charName)
				{
					SaveLoad.game.Player2Char = string.Empty;
				}
				
				// Re-checks after the removal; any remaining clash is resolved by emptying
				// Player2Char.
				if( DupCheck() == true)
				{
					SaveLoad.game.Player2Char = string.Empty;
				}
			}
		}
	}
	
	/// <summary>
	/// Applies a right-grid click to the boss slots in order Boss1 to Boss4. The first slot that is
	/// empty or already holds charName decides the result: it is filled (rolled back on a DupCheck
	/// clash) or cleared. Example: Boss1 empty and Boss2 kanu, clicking kanu fills Boss1, DupCheck
	/// sees Boss1 equal to Boss2, and Boss1 is emptied again, so Boss2 stays kanu. With all four
	/// slots full of other names the click does nothing.
	/// </summary>
	void SelectCheck2( string charName)
	{
		if( SaveLoad.game.Boss1Char == string.Empty)
		{
			SaveLoad.game.Boss1Char = charName;
			if( DupCheck() == true)
			{
				SaveLoad.game.Boss1Char = string.Empty;
			}
		}
		else if( SaveLoad.game.Boss1Char == charName)
		{
			SaveLoad.game.Boss1Char = string.Empty;
		}
		else if( SaveLoad.game.Boss2Char == string.Empty)
		{
			SaveLoad.game.Boss2Char = charName;
			if( DupCheck() == true)
			{
				SaveLoad.game.Boss2Char = string.Empty;
			}
		}
		else if( SaveLoad.game.Boss2Char == charName)
		{
			SaveLoad.game.Boss2Char = string.Empty;
		}
		else if( SaveLoad.game.Boss3Char == string.Empty)
		{
			SaveLoad.game.Boss3Char = charName;
			if( DupCheck() == true)
			{
				SaveLoad.game.Boss3Char = string.Empty;
			}
		}
		else if( SaveLoad.game.Boss3Char == charName)
		{
			SaveLoad.game.Boss3Char = string.Empty;
		}
		else if( SaveLoad.game.Boss4Char == string.Empty)
		{
			SaveLoad.game.Boss4Char = charName;
			if( DupCheck() == true)
			{
				SaveLoad.game.Boss4Char = string.Empty;
			}
		}
		else if( SaveLoad.game.Boss4Char == charName)
		{
			SaveLoad.game.Boss4Char = string.Empty;
		}
	}
	
	/// <summary>
	/// Moves a marker to the grid cell of the character in the named slot. Cells are 21 units apart
	/// starting at x 18: row y 182 holds kanu, zangbi, joun; y 161 holds japzol through horse; y
	/// 140 holds seohwang through yupo. Boss slots add 240 to x, so BOSS2 with person_bow gives (18
	/// + 42 + 240, 161) = (300, 161). An empty or unknown name leaves the marker where it was.
	/// </summary>
	void VisibleMark( string playerType, GameObject markObj)
	{
		string CharName = string.Empty;
		int xShift = 0;
		if( playerType == "PLAYER1")
		{
			CharName = SaveLoad.game.Player1Char;
		}
		else if( playerType == "PLAYER2")
		{
			CharName = SaveLoad.game.Player2Char;
		}
		
		else if( playerType == "BOSS1")
		{
			xShift = 240;
			CharName = SaveLoad.game.Boss1Char;
		}
		else if( playerType == "BOSS2")
		{
			xShift = 240;
			CharName = SaveLoad.game.Boss2Char;
		}
		else if( playerType == "BOSS3")
		{
			xShift = 240;
			CharName = SaveLoad.game.Boss3Char;
		}
		else if( playerType == "BOSS4")
		{
			xShift = 240;
			CharName = SaveLoad.game.Boss4Char;
		}
		
		if( CharName == "person_kanu")
		{
			markObj.transform.localPosition = new Vector3(	18 + xShift, 182);
		}
		else if( CharName == "person_zangbi")
		{
			markObj.transform.localPosition = new Vector3(	18 + 21 + xShift, 182);
		}
		else if( CharName == "person_joun")
		{
			markObj.transform.localPosition = new Vector3(	18 + 42 + xShift , 182);
		}
		else if( CharName == "person_japzol")
		{
			markObj.transform.localPosition = new Vector3(	18 + xShift, 161);
		}
		else if( CharName == "person_boo")
		{
			markObj.transform.localPosition = new Vector3(	18 + 21 + xShift, 161);
		}
		else if( CharName == "person_bow")
		{
			markObj.transform.localPosition = new Vector3(	18 + 42 + xShift, 161);
		}
		else if( CharName == "person_knife")
		{
			markObj.transform.localPosition = new Vector3(	18 + 63 + xShift, 161);
		}
		else if( CharName == "person_catchman")
		{
			markObj.transform.localPosition = new Vector3(	18 + 84 + xShift, 161);
		}
		else if( CharName == "person_horse")
		{
			markObj.transform.localPosition = new Vector3(	18 + 105 + xShift, 161);
		}
		else if( CharName == "person_seohwang")
		{
			markObj.transform.localPosition = new Vector3(	18 + xShift, 140);
		}
		else if( CharName == "person_huger")
		{
			markObj.transform.localPosition = new Vector3(	18 + 21 + xShift, 140);
		}
		else if( CharName == "person_hahudon")
		{
			markObj.transform.localPosition = new Vector3(	18 + 42 + xShift, 140);
		}
		else if( CharName == "person_yupo")
		{
			markObj.transform.localPosition = new Vector3(	18 + 63 + xShift, 140);
		}
	}
	
	/// <summary>
	/// Recomputes the visible prompt, player markers and start marker purely from SaveLoad.game, so
	/// it can follow any selection change. CheckEnd becomes true once the player slots required by
	/// PlayerSelectMode are filled; boss slots do not affect it.
	/// </summary>
	void ViewCharMsgSelect()
	{
		bool CheckEnd = false;
		
		MsgSelect1P.SetActive( false);
		MsgSelect2P.SetActive( false);
		MsgSelect1PAI.SetActive( false);
		MarkStartBtn.SetActive( false);
		
		if( SaveLoad.game.PlayerSelectMode == 1)
		{
			if( SaveLoad.game.Player1Char == string.Empty)
			{
				//--선택 1P 보여라.
				Debug.Log( "1P골라라");
				MsgSelect1P.SetActive( true);
			}
			else
			{
				CheckEnd = true;
			}			
		}
		else
		{
			// The start marker appears only when both players are chosen; with Player1 empty the
			// 1P prompt shows.
			if( SaveLoad.game.Player1Char != string.Empty &&
			    SaveLoad.game.Player2Char != string.Empty)
			{
				CheckEnd = true;
			}
			else if( SaveLoad.game.Player1Char != string.Empty &&
			         SaveLoad.game.Player2Char == string.Empty)
			{
				if( SaveLoad.game.IsPlayer2AI)
				{
					MsgSelect1PAI.SetActive( true);
					Debug.Log( "AI 골라라");
				}
				else
				{
					//--선택 2P 보여라.
					Debug.Log( "2P골라라");
					MsgSelect2P.SetActive( true);
				}
			}
			else
			{
				// Reached whenever Player1Char is empty, even if Player2Char is set.
				MsgSelect1P.SetActive( true);
			}
		}
		
		// Markers are hidden first and re-shown only for filled slots, so a cleared slot loses its
		// marker.
		MarkSelect1P.SetActive( false);
		MarkSelect2P.SetActive( false);
		MarkSelect1PAI.SetActive( false);
		
		if( SaveLoad.game.Player1Char != string.Empty)
		{
			Debug.Log( "마크 1P");
			MarkSelect1P.SetActive( true);
			VisibleMark( "PLAYER1", MarkSelect1P);
		}
		
		if( SaveLoad.game.Player2Char != string.Empty)
		{
			// Player2's marker uses the AI variant when IsPlayer2AI is set.
			if( SaveLoad.game.IsPlayer2AI)
			{
				Debug.Log( "마크 2AI");
				MarkSelect1PAI.SetActive( true);
				VisibleMark( "PLAYER2", MarkSelect1PAI);
			}
			else
			{
				Debug.Log( "마크 2P");
				MarkSelect2P.SetActive( true);
				VisibleMark( "PLAYER2", MarkSelect2P);
			}
		}
		
		if( CheckEnd)
		{
			Debug.Log( "스타트 해라");
			MarkStartBtn.SetActive( true);
		}
	}
	
	/// <summary>
	/// Same steps as OnClickStartGame: mode 3, save, then build index 5.
	/// </summary>
	void StartToGame()
	{
		SaveLoad.game.GameMode = 3;
		SaveLoad.Save();
		SceneManager.LoadScene(5);
	}
	
	/// <summary>
	/// Needs strictly more money than the price, so 10000 money against a 10000 price only closes
	/// the dialog. On success it deducts the price, records the unlock, saves, and refreshLock
	/// re-enables the portrait and redraws the money. Reads mUnlockPerson and mUnlockPrice as left
	/// by OnClickChar.
	/// </summary>
	void OnClickLockYes()
	{
		if( SaveLoad.game.gameMoney > mUnlockPrice)
		{
			//-- 잠금 해제.
			SaveLoad.game.gameMoney = SaveLoad.game.gameMoney - mUnlockPrice;

			SetUnLock( mUnlockPerson);

			SaveLoad.Save();

			refreshLock();
		}

		// The dialog closes whether or not the purchase went through.
		ShowUnlockWin( false);
	}

	void OnClickLockNo()
	{
		ShowUnlockWin( false);
	}

	/// <summary>
	/// Written by OnClickChar just before the dialog opens and read by OnClickLockYes, so they
	/// describe the character currently offered.
	/// </summary>
	string mUnlockPerson = string.Empty;
	int mUnlockPrice = 0;
	
	/// <summary>
	/// Handles every portrait click. Clicks are ignored while the unlock dialog is open, and
	/// person_random does nothing. Otherwise the portrait's MeshRenderer.enabled decides: enabled
	/// routes the pick to SelectCheck for the left grid or SelectCheck2 for the right and redraws
	/// the prompts; disabled opens the dialog priced by roster index, e.g. person_horse is index 9,
	/// price 30000.
	/// </summary>
	void OnClickChar( bool IsLeft, string sPerson)
	{
		if( UnLockWin.activeSelf) 
		return;
		
		if( sPerson == "person_random")
		{
		}
		else
		{
			GameObject obj = GetObjectCharFromString( IsLeft, sPerson);
			{
				MeshRenderer mr = obj.GetComponent<MeshRenderer>();
				
				if( mr.enabled)
				{
					if( IsLeft)
					{
						SelectCheck( sPerson);
					}
					else
					{
						SelectCheck2( sPerson);
					}
					
					ViewCharMsgSelect();
				}
				else
				{
					//---------- UI_UNLOCK
					//-- 금액확인
					//-- 선택 캐릭터명 확인
					
					int n = GetListPerson( sPerson);
					
					int price = GetListPersonMoney(n);

					mUnlockPerson = sPerson;
					mUnlockPrice = price;

					ShowUnlockWin( true, price, sPerson);
				}
			}
		}
	}
	
	/// <summary>
	/// One handler per portrait, each passing its side and fixed character name to OnClickChar.
	/// </summary>
	void OnClickLeftkanu(){ OnClickChar( true, "person_kanu");}
	void OnClickLeftzangbi(){ OnClickChar( true, "person_zangbi");}
	void OnClickLeftjoun(){ OnClickChar( true, "person_joun");}
	void OnClickLeftjapzol(){ OnClickChar( true, "person_japzol");}
	void OnClickLeftboo(){ OnClickChar( true, "person_boo");}
	void OnClickLeftbow(){ OnClickChar( true, "person_bow");}
	void OnClickLeftknife(){ OnClickChar( true, "person_knife");}
	void OnClickLeftcatchman(){ OnClickChar( true, "person_catchman");}
	void OnClickLefthorse(){ OnClickChar( true, "person_horse");}
	void OnClickLeftseohwang(){ OnClickChar( true, "person_seohwang");}
	void OnClickLefthuger(){ OnClickChar( true, "person_huger");}
	void OnClickLefthahudon(){ OnClickChar( true, "person_hahudon");}
	void OnClickLeftyupo(){ OnClickChar( true, "person_yupo");}
	void OnClickLeftrandom(){ OnClickChar( true, "person_random");}
	
	void OnClickRightkanu(){ OnClickChar( false, "person_kanu");}
	void OnClickRightzangbi(){ OnClickChar( false, "person_zangbi");}
	void OnClickRightjoun(){ OnClickChar( false, "person_joun");}
	void OnClickRightjapzol(){ OnClickChar( false, "person_japzol");}
	void OnClickRightboo(){ OnClickChar( false, "person_boo");}
	void OnClickRightbow(){ OnClickChar( false, "person_bow");}
	void OnClickRightknife(){ OnClickChar( false, "person_knife");}
	void OnClickRightcatchman(){ OnClickChar( false, "person_catchman");}
	void OnClickRighthorse(){ OnClickChar( false, "person_horse");}
	void OnClickRightseohwang(){ OnClickChar( false, "person_seohwang");}
	void OnClickRighthuger(){ OnClickChar( false, "person_huger");}
	void OnClickRighthahudon(){ OnClickChar( false, "person_hahudon");}
	void OnClickRightyupo(){ OnClickChar( false, "person_yupo");}
	void OnClickRightrandom(){ OnClickChar( false, "person_random");}
	
	/// <summary>
	/// Escape leaves the screen through OnClickTri, saving first.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnClickTri();
			return;
		}
	}
}
