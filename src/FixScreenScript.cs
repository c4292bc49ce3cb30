using UnityEngine;

public class FixScreenScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Only the Windows standalone player enters this branch, and its body does nothing.
		if(Application.platform == RuntimePlatform.WindowsPlayer) {
		}
	}
}
