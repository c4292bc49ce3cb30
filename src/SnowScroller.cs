using UnityEngine;

// attach to the Layer that needs to scroll and make sure that is larger than the cameras x view
// this will scroll the layer on the x axis and send it back when it has scrolled enough to make it seem infinite
public class SnowScroller : MonoBehaviour {
	public float tileSizeX;
	public float speedX = 1f; // wind power
	public float scrollSpeed = 1f; // scroll speed

	private Vector3 startPosition;
	float currPos = 0;
	// Use this for initialization
	void Start() {
		// store the starting position
		startPosition = transform.localPosition;
	}

	void FixedUpdate() {
		currPos = (currPos + Time.deltaTime*scrollSpeed*speedX) %tileSizeX ;
		// Truncating to int snaps the layer to whole units.
		transform.localPosition = startPosition + Vector3.left * ((int) currPos);
	}
}
