/*
 * Shortens every tweener on this object and its children as the progress bar fills: 2 seconds at
 * 0, 1.25 at half and 0.5 at full.
 */
using UnityEngine;

/// <summary>
/// Tutorial script example #5.
/// </summary>

public class Tutorial5 : MonoBehaviour
{
	public void SetDurationToCurrentProgress ()
	{
		UITweener[] tws = GetComponentsInChildren<UITweener>();
		foreach (UITweener tw in tws) tw.duration = Mathf.Lerp(2f, 0.5f, UIProgressBar.current.value);
	}
}
