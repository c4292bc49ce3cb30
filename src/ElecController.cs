/*
 * Flickers eight child electric sprites independently. goElecPlay must run after Start has found
 * the animators; it resets each sprite to SOS_ELEC0, allocates the shared toggle array and starts
 * eight Invoke chains. Each goElecN reschedules itself after a random delay, flips its own toggle,
 * and plays its numbered clip only while mOn is set. With mOn cleared the timers keep running, but
 * every sprite returns to SOS_ELEC0 on its next call.
 */
using UnityEngine;

public class ElecController : MonoBehaviour {

	private GameObject Elec1;
	private GameObject Elec2;
	private GameObject Elec3;
	private GameObject Elec4;
	private GameObject Elec5;
	private GameObject Elec6;
	private GameObject Elec7;
	private GameObject Elec8;
	
	/// <summary>
	/// Scales every random delay; at the default 0.3 the delay falls between 0.03 and 0.3 s.
	/// </summary>
	public float mElecTiming = 0.3f;
	
	[HideInInspector]
	public bool mOn;
	
	/// <summary>
	/// One flag per child, indexed 0–7 for Elec1–Elec8.
	/// </summary>
	private bool[] mToggle;
	
	private tk2dSpriteAnimator ani1;
	private tk2dSpriteAnimator ani2;
	private tk2dSpriteAnimator ani3;
	private tk2dSpriteAnimator ani4;
	private tk2dSpriteAnimator ani5;
	private tk2dSpriteAnimator ani6;
	private tk2dSpriteAnimator ani7;
	private tk2dSpriteAnimator ani8;
	void Start () {
		
		
		Elec1 = transform.FindChild("Elec1").gameObject;
		Elec2 = transform.FindChild("Elec2").gameObject;
		Elec3 = transform.FindChild("Elec3").gameObject;
		Elec4 = transform.FindChild("Elec4").gameObject;
		Elec5 = transform.FindChild("Elec5").gameObject;
		Elec6 = transform.FindChild("Elec6").gameObject;
		Elec7 = transform.FindChild("Elec7").gameObject;
		Elec8 = transform.FindChild("Elec8").gameObject;
		
		ani1 = Elec1.GetComponent<tk2dSpriteAnimator>();
		ani2 = Elec2.GetComponent<tk2dSpriteAnimator>();
		ani3 = Elec3.GetComponent<tk2dSpriteAnimator>();
		ani4 = Elec4.GetComponent<tk2dSpriteAnimator>();
		ani5 = Elec5.GetComponent<tk2dSpriteAnimator>();
		ani6 = Elec6.GetComponent<tk2dSpriteAnimator>();
		ani7 = Elec7.GetComponent<tk2dSpriteAnimator>();
		ani8 = Elec8.GetComponent<tk2dSpriteAnimator>();
	}

	


	public void goElecPlay() {

		
		ani1.Play("SOS_ELEC0");
		ani2.Play("SOS_ELEC0");
		ani3.Play("SOS_ELEC0");
		ani4.Play("SOS_ELEC0");
		ani5.Play("SOS_ELEC0");
		ani6.Play("SOS_ELEC0");
		ani7.Play("SOS_ELEC0");
		ani8.Play("SOS_ELEC0");
		
		// Allocated here rather than in Start, so the goElecN methods work only after goElecPlay
		// has run; all flags start false, so each child's first call turns it on.
		mToggle = new bool[8];
		Invoke("goElec1", getfloatRand());
		Invoke("goElec2", getfloatRand());
		Invoke("goElec3", getfloatRand());
		Invoke("goElec4", getfloatRand());
		Invoke("goElec5", getfloatRand());
		Invoke("goElec6", getfloatRand());
		Invoke("goElec7", getfloatRand());
		Invoke("goElec8", getfloatRand());
	}
	
	void goElec1() {
		
		// Rescheduling comes first, so the chain keeps going with nothing here to cancel it. Index
		// 0 and clip SOS_ELEC1 belong to this child, and each sibling method follows the same
		// pattern with its own index and clip.
		Invoke("goElec1", getfloatRand());
		mToggle[0] = !mToggle[0];
		// A child lights only on every other call, and only while mOn is set; otherwise it shows
		// the idle clip.
		if(mToggle[0] && mOn) {
			ani1.Play("SOS_ELEC1");
		} else {
			ani1.Play("SOS_ELEC0");
		}
		
	}
	
	void goElec2() {
		
		Invoke("goElec2", getfloatRand());
		mToggle[1] = !mToggle[1];
		if(mToggle[1] && mOn) {
			ani2.Play("SOS_ELEC2");
		} else {
			ani2.Play("SOS_ELEC0");
		}
		
	}
	
	void goElec3() {
		
		Invoke("goElec3", getfloatRand());
		mToggle[2] = !mToggle[2];
		if(mToggle[2] && mOn) {
			ani3.Play("SOS_ELEC3");
		} else {
			ani3.Play("SOS_ELEC0");
		}

		
	}
	
	void goElec4() {
		
		Invoke("goElec4", getfloatRand());
		mToggle[3] = !mToggle[3];
		if(mToggle[3] && mOn) {
			ani4.Play("SOS_ELEC4");
		} else {
			ani4.Play("SOS_ELEC0");
		}
		
	}
	
	void goElec5() {
		
		Invoke("goElec5", getfloatRand());
		mToggle[4] = !mToggle[4];
		if(mToggle[4] && mOn) {
			ani5.Play("SOS_ELEC5");
		} else {
			ani5.Play("SOS_ELEC0");
		}
	}
	
	void goElec6() {
		
		Invoke("goElec6", getfloatRand());
		mToggle[5] = !mToggle[5];
		if(mToggle[5] && mOn) {
			ani6.Play("SOS_ELEC6");
		} else {
			ani6.Play("SOS_ELEC0");
		}
	}
	
	void goElec7() {
		
		Invoke("goElec7", getfloatRand());
		mToggle[6] = !mToggle[6];
		if(mToggle[6] && mOn) {
			ani7.Play("SOS_ELEC7");
		} else {
			ani7.Play("SOS_ELEC0");
		}
		
	}

	void goElec8() {
		
		Invoke("goElec8", getfloatRand());
		mToggle[7] = !mToggle[7];
		if(mToggle[7] && mOn) {
			ani8.Play("SOS_ELEC8");
		} else {
			ani8.Play("SOS_ELEC0");
		}
		
	}

	/// <summary>
	/// Range(0.1, 1.0) times mElecTiming; the 0.1 floor keeps any delay above zero when mElecTiming
	/// is positive.
	/// </summary>
	float getfloatRand() {
		float rand = UnityEngine.Random.Range(0.1f, 1.0f);
		
		
		return rand * mElecTiming;
	}
}
