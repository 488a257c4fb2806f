/*
 * Holds references to a list button's label and highlight sprite for other scripts to drive.
 */
using UnityEngine;

public class ButtonProperties : MonoBehaviour {

	public UILabel label;
	
	public UISprite highlight;

}
