/*
 * Keeps its game object alive across scene loads from Start on.
 */
using UnityEngine;

public class DontDestroyThisObject : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	
}
