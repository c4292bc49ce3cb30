/*
 * Alternately shrinks the object's width from 1 to 0 and grows it back, each half taking a third
 * of a second.
 */
using UnityEngine;

public class triButtonController : MonoBehaviour {
 	float speed;
	bool toggle = false;

	void FixedUpdate () {
		speed+=Time.deltaTime * 3.0f;

		if(speed>=1.0f)
		{
			speed -= 1.0f;
			toggle = !toggle;
		}

		if(toggle)
		{
			gameObject.transform.localScale = new Vector3(speed, 1.0f, 1.0f);
		}
		else
		{
			gameObject.transform.localScale = new Vector3(1.0f-speed, 1.0f, 1.0f);
		}
	}
}
