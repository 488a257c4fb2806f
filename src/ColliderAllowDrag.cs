/*
 * Its Start and Update bodies are empty, so the component adds no behaviour of its own.
 */
using UnityEngine;

public class ColliderAllowDrag : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
