using UnityEngine;

/// <summary>
/// The in-game map window: holds the map chosen with a ButtonSelectMap.
/// </summary>
public class InGameMapWin : MonoBehaviour {

	public static InGameMapWin instance;

	[System.NonSerialized]
	public long selectedMapID;

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}
}
