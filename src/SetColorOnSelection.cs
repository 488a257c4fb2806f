using UnityEngine;

/// <summary>
/// Example script that changes the attached widget's color based on a UIPopupList's selected color value.
/// </summary>

[AddComponentMenu("NGUI/Examples/Set Color on Selection")]
[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
public class SetColorOnSelection : MonoBehaviour
{
	UIWidget mWidget;

	/// <summary>
	/// Automatic callback set in Unity's inspector. Doesn't need to be called manually.
	/// </summary>

	public void SetSpriteBySelection ()
	{
		// Does nothing unless called from a popup list's notification.
		if (UIPopupList.current == null) return;

		// Looked up on first use and cached.
		if (mWidget == null)
			mWidget = GetComponent<UIWidget>();

		// Exact, case-sensitive match; any other value leaves the colour unchanged.
		switch (UIPopupList.current.value)
		{
			case "White": mWidget.color = Color.white; break;
			case "Red": mWidget.color = Color.red; break;
			case "Green": mWidget.color = Color.green; break;
			case "Blue": mWidget.color = Color.blue; break;
			case "Yellow": mWidget.color = Color.yellow; break;
			case "Cyan": mWidget.color = Color.cyan; break;
			case "Magenta": mWidget.color = Color.magenta; break;
		}
	}
}
