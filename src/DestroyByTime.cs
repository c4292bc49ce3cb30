/*
 * Destroys its object after lifetime plus a random 0–randomAddVal seconds.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour {

    public float randomAddVal;
    public float lifetime;

    void Start() {
        Destroy(gameObject, lifetime + UnityEngine.Random.Range(0.0f, randomAddVal));
    }
}
