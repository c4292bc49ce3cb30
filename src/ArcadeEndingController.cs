/*
 * Runs the arcade ending: Start schedules SceneStep after nextTime seconds, and step 0 sets the
 * ProCamera2D transitions singleton to a half-second enter with a fade exit, then plays the enter
 * transition, while Update looks up the EndingScreen child each frame.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class ArcadeEndingController : MonoBehaviour {

	private int step = 0;
	private GameObject EndingScreen;
	
	
	private float nextTime = 0.1f;
	
	// Use this for initialization
	void Start () {
		Invoke("SceneStep", nextTime);
	}
	
	// Update is called once per frame
	void Update () {
		EndingScreen = transform.FindChild("EndingScreen").gameObject;
	}
	
	void SceneStep() {
		switch(step) {
		case 0:
			
			// The new values are assigned before the Update calls and TransitionEnter, so the
			// enter transition runs with them.
			ProCamera2DTransitionsFX.Instance.DurationEnter = 0.5f;
			ProCamera2DTransitionsFX.Instance.TransitionShaderExit = TransitionsFXShaders.Fade;
			ProCamera2DTransitionsFX.Instance.UpdateTransitionsColor();
			ProCamera2DTransitionsFX.Instance.UpdateTransitionsProperties();
			ProCamera2DTransitionsFX.Instance.UpdateTransitionsShaders();
			ProCamera2DTransitionsFX.Instance.TransitionEnter();
			
			nextTime = 0.5f;
			break;
		}
	}
}
