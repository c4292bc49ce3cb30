/*
 * Drives the on-screen HUD for a left player panel, a right player panel and a boss panel. Start
 * loads saved game data, finds every HUD element by a fixed child path under FixedUI and sets the
 * starting visibility. After that, other scripts call the public setters to show icons, HP and
 * milk gauges, lives, money digits and timed banners. Sprites are swapped through
 * tk2dSprite.SetSprite using names built from strings, and a gauge is filled by scaling its local
 * x. FixedUpdate animates the pointing finger's blink and grows each banner's height, and timed
 * hides use Invoke with method names that must match the handler methods. Every element field is
 * null until Start has run, so Start must come before any public setter.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	// 全体のCanvas
	public GameObject FixedUI;
	// ---[UI]-----------------------------------
	// 左側(自分)アイコン
	private GameObject LeftUI_MyIcon;
	// 左側(自分)点数"x"アイコン
	private GameObject LeftUI_MyScoreX;
	// 左側(自分)ライフ数アイコン
	private GameObject LeftUI_MyLifeTxt;
	// 左側(自分)HPバー
	private GameObject LeftUI_MyHPBar;
	// 左側(自分)HPゲージ
	private GameObject LeftUI_MyHPGauge;
	// 左側(自分)ミルクゲージバー
	private GameObject LeftUI_MyMilkBar;
	// 左側(自分)ミルクゲージ
	private GameObject LeftUI_MyMilkGauge;

	// 左側(相手)HPバー
	private GameObject LeftUI_TargetHPBar;
	// 左側(相手)アイコン
	private GameObject LeftUI_TargetIcon;
	// 左側(相手)HPゲージ
	private GameObject LeftUI_TargetHPGauge;

	// 左側(自分)足圧倒されて歩けませーん
	private GameObject LeftUI_Continue;

	// 右側(自分)アイコン
	private GameObject RightUI_MyIcon;
	// 右側(自分)点数"x"アイコン
	private GameObject RightUI_MyScoreX;
	// 右側(自分)ライフ数アイコン
	private GameObject RightUI_MyLifeTxt;
	// 右側(自分)HPバー
	private GameObject RightUI_MyHPBar;
	// 右側(自分)HPゲージ
	private GameObject RightUI_MyHPGauge;
	// 右側(自分)ミルクゲージバー
	private GameObject RightUI_MyMilkBar;
	// 右側(自分)ミルクゲージ
	private GameObject RightUI_MyMilkGauge;

	// 右側(相手)HPバー
	private GameObject RightUI_TargetHPBar;
	// 右側(相手)アイコン
	private GameObject RightUI_TargetIcon;
	// 右側(相手)HPゲージ
	private GameObject RightUI_TargetHPGauge;

	// 右側(自分)足圧倒されて歩けませーん
	private GameObject RightUI_Continue;

	// ボス敵アイコン
	private GameObject BossUI_BossIcon;
	// ボス敵HPバー
	private GameObject BossUI_BossHPBar;
	// ボス敵HPゲージ
	private GameObject BossUI_BossHPGauge;
	// 敵色名
	private GameObject BossUI_BossIroke;

	// お金UI
	private GameObject MoneyUI_M1;
	/// <summary>
	/// With MoneyUI_M1 above, these ten digit slots run from the billions place (M1) down to the
	/// ones place (M10), and DispMoney writes one digit sprite into each.
	/// </summary>
	private GameObject MoneyUI_M2;
	private GameObject MoneyUI_M3;
	private GameObject MoneyUI_M4;
	private GameObject MoneyUI_M5;
	private GameObject MoneyUI_M6;
	private GameObject MoneyUI_M7;
	private GameObject MoneyUI_M8;
	private GameObject MoneyUI_M9;
	private GameObject MoneyUI_M10;

	// ---[Game]-----------------------------------
	// 指
	private GameObject ArrowUI;
	// ステージ1 アラート
	private GameObject Stage1Alert;
	// ステージ2 アラート
	private GameObject Stage2Alert;
	// ステージ3 アラート
	private GameObject Stage3Alert;
	// ステージ4 アラート
	private GameObject Stage4Alert;
	// ボス出現アラート
	private GameObject BossAttack;
	// ステージクリア
	private GameObject StageClear;
	// END
	private GameObject win1p;
	private GameObject win2p;

	// 指の点滅用
	private float oldFingerSetTime;
	/// <summary>
	/// Blink phase of the finger: FixedUpdate flips it every half second and copies it to the
	/// MeshRenderer, and SetDispFinger resets it to true so a newly shown finger starts visible.
	/// </summary>
	private bool togFinger = true;
	// 演出中のオブジェクト
	private GameObject stageAlertObject;
	/// <summary>
	/// Like stageAlertObject, these record which banner FixedUpdate grows in height; they stay set
	/// after the banner is hidden, and the growth step only runs while the object is active.
	/// </summary>
	private GameObject BossAttackObject;
	private GameObject StageClearObject;
	private GameObject winObject;

	// ----
	public enum DISP_THUMB_SEL {
		/// <summary>
		/// Selects the slot that the DISP_THUMB_SEL overload of SetDispThumb writes to; the BOSS
		/// member is handled by that method's final else branch.
		/// </summary>
		DISP_THUMB_SEL_LEFT_MY,
		DISP_THUMB_SEL_LEFT_TARGET,
		DISP_THUMB_SEL_RIGHT_MY,
		DISP_THUMB_SEL_RIGHT_TARGET,
		DISP_THUMB_SEL_BOSS,
	};

	// Use this for initialization
	private void Start () {
		// SaveLoad.game must exist before loading, because FixedUpdate and EnableCharUi read its
		// fields with no null check.
		if (SaveLoad.game == null) {
			SaveLoad.game = new Game();
		}
		// 前回の情報をロード
		SaveLoad.Load();

		// 子供を取る
		LeftUI_MyIcon = FixedUI.transform.FindChild("LeftUI").FindChild("MyIcon").gameObject;
		// Each lookup follows a fixed two-level path under FixedUI; if a child with that name is
		// missing, FindChild gives null, the .gameObject access throws, and Start stops before the
		// hiding steps below.
		LeftUI_MyScoreX = FixedUI.transform.FindChild("LeftUI").FindChild("MyScoreX").gameObject;
		LeftUI_MyLifeTxt = FixedUI.transform.FindChild("LeftUI").FindChild("MyLifeTxt").gameObject;
		LeftUI_MyHPBar = FixedUI.transform.FindChild("LeftUI").FindChild("MyHPBar").gameObject;
		LeftUI_MyHPGauge = FixedUI.transform.FindChild("LeftUI").FindChild("MyHPGauge").gameObject;
		LeftUI_MyMilkBar = FixedUI.transform.FindChild("LeftUI").FindChild("MyMilkBar").gameObject;
		LeftUI_MyMilkGauge = FixedUI.transform.FindChild("LeftUI").FindChild("MyMilkGauge").gameObject;
		LeftUI_TargetHPBar = FixedUI.transform.FindChild("LeftUI").FindChild("TargetHPBar").gameObject;
		LeftUI_TargetIcon = FixedUI.transform.FindChild("LeftUI").FindChild("TargetIcon").gameObject;
		LeftUI_TargetHPGauge = FixedUI.transform.FindChild("LeftUI").FindChild("TargetHPGauge").gameObject;
		LeftUI_Continue = FixedUI.transform.FindChild("LeftUI").FindChild("LeftContinue").gameObject;
		RightUI_MyIcon = FixedUI.transform.FindChild("RightUI").FindChild("MyIcon").gameObject;
		RightUI_MyScoreX = FixedUI.transform.FindChild("RightUI").FindChild("MyScoreX").gameObject;
		RightUI_MyLifeTxt = FixedUI.transform.FindChild("RightUI").FindChild("MyLifeTxt").gameObject;
		RightUI_MyHPBar = FixedUI.transform.FindChild("RightUI").FindChild("MyHPBar").gameObject;
		RightUI_MyHPGauge = FixedUI.transform.FindChild("RightUI").FindChild("MyHPGauge").gameObject;
		RightUI_MyMilkBar = FixedUI.transform.FindChild("RightUI").FindChild("MyMilkBar").gameObject;
		RightUI_MyMilkGauge = FixedUI.transform.FindChild("RightUI").FindChild("MyMilkGauge").gameObject;
		RightUI_TargetHPBar = FixedUI.transform.FindChild("RightUI").FindChild("TargetHPBar").gameObject;
		RightUI_TargetIcon = FixedUI.transform.FindChild("RightUI").FindChild("TargetIcon").gameObject;
		RightUI_TargetHPGauge = FixedUI.transform.FindChild("RightUI").FindChild("TargetHPGauge").gameObject;
		RightUI_Continue = FixedUI.transform.FindChild("RightUI").FindChild("RightContinue").gameObject;
		BossUI_BossIcon = FixedUI.transform.FindChild("BossUI").FindChild("BossIcon").gameObject;
		BossUI_BossHPBar = FixedUI.transform.FindChild("BossUI").FindChild("BossHPBar").gameObject;
		BossUI_BossHPGauge = FixedUI.transform.FindChild("BossUI").FindChild("BossHPGauge").gameObject;
		BossUI_BossIroke = FixedUI.transform.FindChild("BossUI").FindChild("BossIroke").gameObject;
		MoneyUI_M1 = FixedUI.transform.FindChild("MoneyUI").FindChild("M1").gameObject;
		MoneyUI_M2 = FixedUI.transform.FindChild("MoneyUI").FindChild("M2").gameObject;
		MoneyUI_M3 = FixedUI.transform.FindChild("MoneyUI").FindChild("M3").gameObject;
		MoneyUI_M4 = FixedUI.transform.FindChild("MoneyUI").FindChild("M4").gameObject;
		MoneyUI_M5 = FixedUI.transform.FindChild("MoneyUI").FindChild("M5").gameObject;
		MoneyUI_M6 = FixedUI.transform.FindChild("MoneyUI").FindChild("M6").gameObject;
		MoneyUI_M7 = FixedUI.transform.FindChild("MoneyUI").FindChild("M7").gameObject;
		MoneyUI_M8 = FixedUI.transform.FindChild("MoneyUI").FindChild("M8").gameObject;
		MoneyUI_M9 = FixedUI.transform.FindChild("MoneyUI").FindChild("M9").gameObject;
		MoneyUI_M10 = FixedUI.transform.FindChild("MoneyUI").FindChild("M10").gameObject;
		ArrowUI = FixedUI.transform.FindChild("GameUI").FindChild("ArrowUI").gameObject;
		Stage1Alert = FixedUI.transform.FindChild("GameUI").FindChild("Stage1Alert").gameObject;
		Stage2Alert = FixedUI.transform.FindChild("GameUI").FindChild("Stage2Alert").gameObject;
		Stage3Alert = FixedUI.transform.FindChild("GameUI").FindChild("Stage3Alert").gameObject;
		Stage4Alert = FixedUI.transform.FindChild("GameUI").FindChild("Stage4Alert").gameObject;
		BossAttack = FixedUI.transform.FindChild("GameUI").FindChild("BossAttack").gameObject;
		StageClear = FixedUI.transform.FindChild("GameUI").FindChild("StageClear").gameObject;
		win1p = FixedUI.transform.FindChild("GameUI").FindChild("win1p").gameObject;
		win2p = FixedUI.transform.FindChild("GameUI").FindChild("win2p").gameObject;

		// Banners, win texts and the finger start hidden and only appear when their public setter
		// is called.
		ArrowUI.SetActive(false);
		Stage1Alert.SetActive(false);
		Stage2Alert.SetActive(false);
		Stage3Alert.SetActive(false);
		Stage4Alert.SetActive(false);
		BossAttack.SetActive(false);
		StageClear.SetActive(false);
		win1p.SetActive(false);
		win2p.SetActive(false);

		// Hiding the continue texts leaves the HP and milk bars, which ShowContinueText swaps with
		// them, as the visible parts at first.
		LeftUI_Continue.SetActive(false);
		RightUI_Continue.SetActive(false);

		// Ready
		// initial draw main parts
		InitChar();
	}

	/// <summary>
	/// The money comparison only triggers the call; DispMoney checks against oldMoney itself and
	/// returns at once when nothing changed.
	/// </summary>
	void FixedUpdate () {
		if (SaveLoad.game.gameMoney != oldGameMoney) {
			DispMoney();
		}

		if ( ArrowUI.activeSelf == true ) {
			// 0.5秒ごとに点滅させる
			if( Time.time- oldFingerSetTime > 0.5f ) {
				oldFingerSetTime = Time.time;
				togFinger = !togFinger;
				MeshRenderer arrowMesh = ArrowUI.GetComponent<MeshRenderer>();
				arrowMesh.enabled = togFinger;
			}
		}
		if( stageAlertObject != null ) {
			if( stageAlertObject.activeSelf ) {
				Vector3 localScale = stageAlertObject.transform.localScale;
				// Height grows at 3 units per second, so a banner that its setter reset to 0
				// reaches full height after about a third of a second; the else branch pins it at
				// exactly 1 so the last step does not overshoot.
				if( localScale.y < 1f ) {
					localScale.y += 3f * Time.deltaTime;
				} else {
					localScale.y = 1f;
				}
				stageAlertObject.transform.localScale = localScale;
			}
		}

		// Same height growth as the stage banner, applied to the boss warning.
		if( BossAttackObject != null ) {
			if( BossAttackObject.activeSelf ) {
				Vector3 localScale = BossAttackObject.transform.localScale;
				if( localScale.y < 1f ) {
					localScale.y += 3f * Time.deltaTime;
				} else {
					localScale.y = 1f;
				}
				BossAttackObject.transform.localScale = localScale;
			}
		}
		
		// Same height growth, applied to the stage-clear banner.
		if( StageClearObject != null ) {
			if( StageClearObject.activeSelf ) {
				Vector3 localScale = StageClearObject.transform.localScale;
				if( localScale.y < 1f ) {
					localScale.y += 3f * Time.deltaTime;
				} else {
					localScale.y = 1f;
				}
				StageClearObject.transform.localScale = localScale;
			}
		}
	}

	// 指を見えなくする
	private void OnCloseDispFinger() {
		// Invoke calls this handler by name from SetDispFinger, so the string there must match
		// this method's name.
		SetDispFinger(false);
	}

	// 指を表示、或いは非表示にする
	public void SetDispFinger(bool bOn, float closeSec=0f) {
		// Both showing and hiding restart the blink timer and force the renderer on, so the finger
		// appears at once the next time it is shown.
		ArrowUI.SetActive(bOn);
		oldFingerSetTime = Time.time;
		this.togFinger = true;
		ArrowUI.GetComponent<MeshRenderer>().enabled = true;
		// 指定の秒数後に、指を見えなくする
		if( closeSec > 0f ) {
			// A positive closeSec replaces any pending auto-hide, so only the latest timer fires;
			// with closeSec 0 or less nothing is cancelled, and a hide scheduled by an earlier
			// call still runs.
			this.CancelInvoke("OnCloseDispFinger");
			this.Invoke("OnCloseDispFinger", closeSec );
		}
	}

	// テレビを一旦見えなくする
	private void OnEndStageAlert() {
		// Invoked four seconds after SetStageAlert; it hides all four stage banners whichever one
		// was shown.
		Stage1Alert.SetActive(false);
		Stage2Alert.SetActive(false);
		Stage3Alert.SetActive(false);
		Stage4Alert.SetActive(false);
	}

	// ステージアラートを表示する
	public void SetStageAlert(int stageNum) {
		// Stage numbers 1 to 4 show exactly one banner and make it the one FixedUpdate grows; any
		// other number changes no banner and leaves stageAlertObject as it was.
		switch(stageNum) {
		case 1:
			Stage1Alert.SetActive(true);
			Stage2Alert.SetActive(false);
			Stage3Alert.SetActive(false);
			Stage4Alert.SetActive(false);
			stageAlertObject = Stage1Alert;
			break;
		case 2:
			Stage1Alert.SetActive(false);
			Stage2Alert.SetActive(true);
			Stage3Alert.SetActive(false);
			Stage4Alert.SetActive(false);
			stageAlertObject = Stage2Alert;
			break;
		case 3:
			Stage1Alert.SetActive(false);
			Stage2Alert.SetActive(false);
			Stage3Alert.SetActive(true);
			Stage4Alert.SetActive(false);
			stageAlertObject = Stage3Alert;
			break;
		case 4:
			Stage1Alert.SetActive(false);
			Stage2Alert.SetActive(false);
			Stage3Alert.SetActive(false);
			Stage4Alert.SetActive(true);
			stageAlertObject = Stage4Alert;
			break;
		}
		// Starting the banner at zero height lets FixedUpdate grow it open, and the timer hides it
		// 4 s after this call.
		if( stageAlertObject != null ) {
			Vector3 localScale = stageAlertObject.transform.localScale;
			localScale.y =0f;
			stageAlertObject.transform.localScale = localScale;
			this.Invoke("OnEndStageAlert", 4f );
		}
	}

	/// <summary>
	/// Invoke calls this hide handler by name from SetBossAttack.
	/// </summary>
	private void OnEndBossAttack() {
		BossAttack.SetActive(false);
	}

	// ボス出現アラートを表示する
	public void SetBossAttack() {
		// Shows the boss warning, registers it for height growth in FixedUpdate, starts it flat
		// and schedules its hide after 4 s.
		BossAttack.SetActive(true);
		BossAttackObject = BossAttack;
		if( BossAttackObject != null ) {
			Vector3 localScale = BossAttackObject.transform.localScale;
			localScale.y =0f;
			BossAttackObject.transform.localScale = localScale;
			this.Invoke("OnEndBossAttack", 4f );
		}
	}

	/// <summary>
	/// Invoke calls this hide handler by name; it goes through StageClearObject, which
	/// SetStageClear sets before scheduling the timer.
	/// </summary>
	private void OnEndStageClear() {
		StageClearObject.SetActive(false);
	}

	// ステージクリアを表示する
	public void SetStageClear() {
		// Same pattern as SetBossAttack: show, start at zero height, hide after 4 s.
		StageClear.SetActive(true);
		StageClearObject = StageClear;
		if( StageClearObject != null ) {
			Vector3 localScale = StageClearObject.transform.localScale;
			localScale.y =0f;
			StageClearObject.transform.localScale = localScale;
			this.Invoke("OnEndStageClear", 4f );
		}
	}

	/// <summary>
	/// Hides both win texts, whichever one was shown.
	/// </summary>
	private void OnEndWinAlert() {
		win1p.SetActive(false);
		win2p.SetActive(false);
	}

	// 勝ち表示を表示する
	public void ShowWinAlert(bool bIs1P) {
		// Afterwards exactly one win text is active: the left player's when bIs1P is true, and the
		// right player's otherwise.
		if( bIs1P ) {
			win1p.SetActive(true);
			win2p.SetActive(false);
		} else {
			win1p.SetActive(false);
			win2p.SetActive(true);
		}
		if( winObject != null ) {
			Vector3 localScale = winObject.transform.localScale;
			localScale.y =0f;
			winObject.transform.localScale = localScale;
			this.Invoke("OnEndWinAlert", 4f );
		}
	}

	// アイコンを表示する
	public void SetDispThumb(GameObject o, string charName) {
		// ファイル名をここで訂正
		string fixCharName;
		// Sprite names spell this character without the final i, so the name is rewritten before
		// the sprite lookup.
		if( charName == "zangbi" ) {
			fixCharName = "zangb";
		} else {
			fixCharName = charName;
		}
		// The object must carry a tk2dSprite; the sprite is chosen by name, so for example
		// "zangbi" becomes "thum_zangb_1".
		tk2dSprite sp = o.GetComponent<tk2dSprite>();
		sp.SetSprite("thum_" + fixCharName +"_1");
	}
	/// <summary>
	/// Sends a character icon to one slot and also sets that slot's visibility: for target and boss
	/// slots an empty name hides the panel and a non-empty name shows it.
	/// </summary>
	public void SetDispThumb(DISP_THUMB_SEL nSel, string charName) {
		// ファイル名をここで訂正
		string fixCharName;
		if( charName == "zangbi" ) {
			fixCharName = "zangb";
		} else {
			fixCharName = charName;
		}
		if( nSel == DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_MY ) {
			SetDispThumb( LeftUI_MyIcon, fixCharName );
		} else {
			if( nSel == DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_MY ) {
				SetDispThumb( RightUI_MyIcon, fixCharName );
			} else if( nSel == DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_TARGET ) {
				// A non-empty name shows the left target panel and schedules it to hide again
				// after 2 s, while an empty name hides it at once; the icon sprite is set in both
				// cases.
				if( fixCharName != string.Empty ) {
					EnableTargetDisp(true,true, 2f );
				} else  {
					EnableTargetDisp(true,false );
				}
				SetDispThumb( LeftUI_TargetIcon, fixCharName );
			} else  if( nSel == DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_TARGET ) {
				// Same as the left target case, for the right panel.
				if( fixCharName != string.Empty ) {
					EnableTargetDisp(false,true, 2f );
				} else  {
					EnableTargetDisp(false,false );
				}
				SetDispThumb( RightUI_TargetIcon, fixCharName );
			} else {
				// This branch handles DISP_THUMB_SEL_BOSS and any value not matched above; an
				// empty name hides the boss panel and leaves its icon sprite unchanged.
				if( fixCharName != string.Empty ) {
					SetBossDisp(true);
					SetDispThumb( BossUI_BossIcon, fixCharName );
				} else  {
					SetBossDisp(false);
				}
			}
		}
	}

	// キャラクター関係の設定
	private void InitChar() {
		// The order matters: EnableCharUi turns on the target parts for each side that has a
		// character, then the two EnableTargetDisp calls hide them, so targets stay hidden until a
		// target icon is set.
		EnableCharUi();
		SetBossDisp(false);
		EnableTargetDisp(true,false);
		EnableTargetDisp(false,false);
	}
	/// <summary>
	/// Shows the left panel when Player1Char is non-empty and the right panel when Player2Char is
	/// non-empty, and hides each panel otherwise; each panel includes its target parts.
	/// </summary>
	private void EnableCharUi() {
		if( SaveLoad.game.Player1Char != string.Empty ) {
			// get thumb
			// The name must contain at least one '_', and only the second part is used, so "a_b_c"
			// gives "b". Without an underscore the index throws.
			string[] subStrs1 = SaveLoad.game.Player1Char.Split('_');
			string tmpName1 = subStrs1[1];
			SetDispThumb(DISP_THUMB_SEL.DISP_THUMB_SEL_LEFT_MY, tmpName1);
			// visible
			LeftUI_MyIcon.SetActive(true);
			LeftUI_MyScoreX.SetActive(true);
			LeftUI_MyLifeTxt.SetActive(true);
			LeftUI_MyHPBar.SetActive(true);
			LeftUI_MyHPGauge.SetActive(true);
			LeftUI_MyMilkBar.SetActive(true);
			LeftUI_MyMilkGauge.SetActive(true);
			LeftUI_TargetHPBar.SetActive(true);
			LeftUI_TargetIcon.SetActive(true);
			LeftUI_TargetHPGauge.SetActive(true);
		} else {
			// don't show
			LeftUI_MyIcon.SetActive(false);
			LeftUI_MyScoreX.SetActive(false);
			LeftUI_MyLifeTxt.SetActive(false);
			LeftUI_MyHPBar.SetActive(false);
			LeftUI_MyHPGauge.SetActive(false);
			LeftUI_MyMilkBar.SetActive(false);
			LeftUI_MyMilkGauge.SetActive(false);
			LeftUI_TargetHPBar.SetActive(false);
			LeftUI_TargetIcon.SetActive(false);
			LeftUI_TargetHPGauge.SetActive(false);
		}
		if( SaveLoad.game.Player2Char != string.Empty ) {
			// get thumb
			string[] subStrs2 = SaveLoad.game.Player2Char.Split('_');
			// Uses the same split as Player1Char, so this name also needs an underscore.
			string tmpName2 = subStrs2[1];
			SetDispThumb(DISP_THUMB_SEL.DISP_THUMB_SEL_RIGHT_MY, tmpName2);
			// visible
			RightUI_MyIcon.SetActive(true);
			RightUI_MyScoreX.SetActive(true);
			RightUI_MyLifeTxt.SetActive(true);
			RightUI_MyHPBar.SetActive(true);
			RightUI_MyHPGauge.SetActive(true);
			RightUI_MyMilkBar.SetActive(true);
			RightUI_MyMilkGauge.SetActive(true);
			RightUI_TargetHPBar.SetActive(true);
			RightUI_TargetIcon.SetActive(true);
			RightUI_TargetHPGauge.SetActive(true);
		} else {
			// don't show
			RightUI_MyIcon.SetActive(false);
			RightUI_MyScoreX.SetActive(false);
			RightUI_MyLifeTxt.SetActive(false);
			RightUI_MyHPBar.SetActive(false);
			RightUI_MyHPGauge.SetActive(false);
			RightUI_MyMilkBar.SetActive(false);
			RightUI_MyMilkGauge.SetActive(false);
			RightUI_TargetHPBar.SetActive(false);
			RightUI_TargetIcon.SetActive(false);
			RightUI_TargetHPGauge.SetActive(false);
		}
	}
	// 右側キャラクターを一旦表示を落とす
	public void EnableRightUI(bool bEnable) {
		// Toggles all ten right-side parts without checking Player2Char, so it can show the panel
		// even when no second character is set.
		RightUI_MyIcon.SetActive(bEnable);
		RightUI_MyScoreX.SetActive(bEnable);
		RightUI_MyLifeTxt.SetActive(bEnable);
		RightUI_MyHPBar.SetActive(bEnable);
		RightUI_MyHPGauge.SetActive(bEnable);
		RightUI_MyMilkBar.SetActive(bEnable);
		RightUI_MyMilkGauge.SetActive(bEnable);
		RightUI_TargetHPBar.SetActive(bEnable);
		RightUI_TargetIcon.SetActive(bEnable);
		RightUI_TargetHPGauge.SetActive(bEnable);
	}

	// BOSS敵を表示する
	public void SetBossDisp(bool bOn) {
		// BossUI_BossIroke is not part of this group; SetIrokeDisp controls it separately.
		BossUI_BossIcon.SetActive(bOn);
		BossUI_BossHPGauge.SetActive(bOn);
		BossUI_BossHPBar.SetActive(bOn);
	}
	// 色を表示する
	public void SetIrokeDisp(bool bOn) {
		BossUI_BossIroke.SetActive(bOn);
	}

	/// <summary>
	/// Auto-hide handlers for the target panels, which EnableTargetDisp invokes by name.
	/// </summary>
	private void OnLeftTargetDispEnd() {
		EnableTargetDisp(true,false );
	}
	private void OnRightTargetDispEnd() {
		EnableTargetDisp(false,false );
	}
	// 敵の欄を表示する(timeoutがゼロ以下なら無期限)
	// IsLeft == 左枠の敵
	public void EnableTargetDisp(bool IsLeft, bool bOn, float timeout=0f) {
		// Each side has its own timer. Showing a panel with a positive timeout replaces that
		// side's pending hide: with 2 s calls at t=0 and t=1, the panel hides at t=3. Showing it
		// with no timeout cancels nothing, so an earlier pending hide can still close it.
		if( IsLeft ) {
			LeftUI_TargetIcon.SetActive(bOn);
			LeftUI_TargetHPGauge.SetActive(bOn);
			LeftUI_TargetHPBar.SetActive(bOn);
			if( bOn ) {
				if( timeout > 0f ) {
					this.CancelInvoke("OnLeftTargetDispEnd");
					this.Invoke("OnLeftTargetDispEnd", timeout );
				}
			}
		} else {
			RightUI_TargetIcon.SetActive(bOn);
			RightUI_TargetHPGauge.SetActive(bOn);
			RightUI_TargetHPBar.SetActive(bOn);
			if( bOn ) {
				if( timeout > 0f ) {
					this.CancelInvoke("OnRightTargetDispEnd");
					this.Invoke("OnRightTargetDispEnd", timeout );
				}
			}
		}
	}

	// 残り回数を表示する
	public void DispLife( bool IsLeft, int nLife ) {
		// 回数が9、まだ生きているなら、アイコンだけを出して、テキストは９まで
		if( nLife > 9 ) {
			// Caps the displayed count at 9, so for example 12 lives shows the "score_txt_9"
			// sprite; no other check is made on the value.
			nLife = 9;
		}
		tk2dSprite sp;
		if( IsLeft ) {
			sp = LeftUI_MyLifeTxt.GetComponent<tk2dSprite>();	
		} else {
			sp = RightUI_MyLifeTxt.GetComponent<tk2dSprite>();
		}
		sp.SetSprite("score_txt_" + nLife);
	}

	/// <summary>
	/// Draws one digit; n should be 0 to 9 so that one of the sprites score_txt_0 to score_txt_9 is
	/// chosen.
	/// </summary>
	private void DispNumber( GameObject o,  int n ) {
		tk2dSprite sp = o.GetComponent<tk2dSprite>();
		sp.SetSprite("score_txt_" + n);
	}

	// 金額を表示する
	private int oldMoney;
	/// <summary>
	/// oldMoney above holds the last value DispMoney drew and starts at 0, so a balance of 0
	/// returns early on the first call.
	/// </summary>
	private int oldGameMoney;
	/// <summary>
	/// oldMoney gets the raw value before the cap, so a balance above the cap causes one more
	/// redraw on the next call, after the capped 1,000,000,000 has been written back.
	/// </summary>
	public void DispMoney() {
		if( oldMoney == SaveLoad.game.gameMoney ) {
			return;
		}
		int money = SaveLoad.game.gameMoney;
		
		oldMoney = money;
		// The cap is also written back to the saved game, so the stored balance is clamped as well
		// as the display.
		if( money >= 1000000000 ) {
			// 1,000,000,000が限界
			money = 1000000000;
			SaveLoad.game.gameMoney = money;
		}
		// Splits the value into ten decimal digits from the billions place down: 45678 gives 0 for
		// M1 to M5, then 4, 5, 6, 7 and 8 for M6 to M10; at the cap M1 shows 1 and the rest show
		// 0.
		DispNumber( MoneyUI_M1, money / 1000000000 );
		money = money % 1000000000;
		DispNumber( MoneyUI_M2, money / 100000000 );
		money = money % 100000000;
		DispNumber( MoneyUI_M3, money / 10000000 );
		money = money % 10000000;
		DispNumber( MoneyUI_M4, money / 1000000 );
		money = money % 1000000;
		DispNumber( MoneyUI_M5, money / 100000 );
		money = money % 100000;
		DispNumber( MoneyUI_M6, money / 10000 );
		money = money % 10000;
		DispNumber( MoneyUI_M7, money / 1000 );
		money = money % 1000;
		DispNumber( MoneyUI_M8, money / 100 );
		money = money % 100;
		DispNumber( MoneyUI_M9, money / 10 );
		DispNumber( MoneyUI_M10, money % 10 );
	}

	// HPを表示する
	public void SetHpp(bool bIs1P, bool IsPlayer, float max, float now) {
		// bIs1P picks the left or right panel, and IsPlayer picks that player's own gauge or the
		// target's gauge.
		GameObject targetHpGauge = null;
		if( bIs1P && IsPlayer ) {
			targetHpGauge = LeftUI_MyHPGauge;
		} else if( bIs1P && !IsPlayer ) {
			targetHpGauge = LeftUI_TargetHPGauge;
		} else if( !bIs1P && IsPlayer ) {
			targetHpGauge = RightUI_MyHPGauge;
		} else if( !bIs1P && !IsPlayer ) {
			targetHpGauge = RightUI_TargetHPGauge;
		}
		
		if( targetHpGauge == null ) {
			return;
		}

		// The fill is the gauge's x scale set to now/max, so 30 of 120 gives 0.25; if now or max
		// is zero the fill is 0, which avoids dividing by zero. The ratio is not clamped to 0..1.
		Vector3 scale = targetHpGauge.transform.localScale;
		if( now == 0 || max == 0 ) {
			scale.x = 0f;
		} else {
			scale.x = now / max;
		}
		targetHpGauge.transform.localScale = scale;
	}
	// ミルクを表示する
	public void SetMpp(bool bIs1P, float max, float now) {
		// Only each player's own panel has a milk gauge, so only the side is chosen.
		GameObject targetMpGauge = null;
		if( bIs1P ) {
			targetMpGauge = LeftUI_MyMilkGauge;
		} else {
			targetMpGauge = RightUI_MyMilkGauge;
		}
		
		if( targetMpGauge == null ) {
			return;
		}

		// Same fill rule as SetHpp: the x scale becomes now/max, or 0 when either value is zero.
		Vector3 scale = targetMpGauge.transform.localScale;
		if( now == 0 || max == 0 ) {
			scale.x = 0f;
		} else {
			scale.x = now / max;
		}
		targetMpGauge.transform.localScale = scale;
	}

	// BossHPを表示する
	public void SetBossHpp(float max, float now) {
		// Same fill rule for the boss gauge, but this setter has no null check on the gauge.
		GameObject targetBossHpGauge = BossUI_BossHPGauge;

		Vector3 scale = targetBossHpGauge.transform.localScale;
		if( now == 0 || max == 0 ) {
			scale.x = 0f;
		} else {
			scale.x = now / max;
		}
		targetBossHpGauge.transform.localScale = scale;
	}

	// 「あしがでないよぅ」を表示中か
	public bool IsEnableContinueText(bool bIs1P) {
		// Returns the continue text's own active flag, which ShowContinueText sets; an inactive
		// parent does not change the result.
		if( bIs1P ) {
			return LeftUI_Continue.activeSelf;
		}
		return RightUI_Continue.activeSelf;
	}
	// 「あしがでないよぅ」を表示する
	public void ShowContinueText(bool bIs1P, bool bShow) {
		// Shows the continue text in place of the HP and milk bars and gauges, or restores them
		// when bShow is false; the icon, life count and target parts are not touched.
		if( bIs1P ) {
			LeftUI_Continue.SetActive(bShow);
			// HPバーを隠す
			LeftUI_MyHPBar.SetActive(!bShow);
			LeftUI_MyHPGauge.SetActive(!bShow);
			// ミルクバーを隠す
			LeftUI_MyMilkBar.SetActive(!bShow);
			LeftUI_MyMilkGauge.SetActive(!bShow);
		} else {
			RightUI_Continue.SetActive(bShow);
			// HPバーを隠す
			RightUI_MyHPBar.SetActive(!bShow);
			RightUI_MyHPGauge.SetActive(!bShow);
			// ミルクバーを隠す
			RightUI_MyMilkBar.SetActive(!bShow);
			RightUI_MyMilkGauge.SetActive(!bShow);
		}
	}
}
