/*
 * Switches the game to full screen whenever the F key is pressed during play.
 */
using UnityEngine;

public class OptionsKeys : MonoBehaviour {
	
	public GameObject soldierPlayer;
	public Camera soldierCamera;
	public Camera soldierWeaponCamera;

	void Start () {
	
	}
	
	void Update () {
	
		if(Input.GetKeyDown (KeyCode.F)){
			Screen.fullScreen = true;
		}
	}
}
