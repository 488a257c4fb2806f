using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The in-game counterpart of CustomMapLoader: the custom maps a map button can select.
/// </summary>
public class InGameCustomMapLoader : MonoBehaviour {

	public static InGameCustomMapLoader instance;

	public Dictionary<long, CustomMapProfile> customMapProfiles = new Dictionary<long, CustomMapProfile>();

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}
}
