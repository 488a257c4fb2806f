using UnityEngine;

/// <summary>
/// The maps this client has, one list for game maps and one for builder maps.
/// </summary>
public class MapManager : MonoBehaviour {

	public static MapManager instance;

	public MapProfile[] mapProfiles;
	public MapProfile[] mapProfilesEdit;

	// A MapManager already there, such as the one living on across scenes, stays the instance.
	void Awake () {
		if(instance == null){
			instance = this;
		}
	}

	void OnDestroy () {
		if(instance == this){
			instance = null;
		}
	}

	/// <summary>
	/// Map IDs are one set across both lists: an ID the named list lacks is looked up in the
	/// other. Null for a map this client does not have.
	/// </summary>
	public static MapProfile GetMapProfile(string passedMapID, bool passedIsEditor){
		foreach(bool isEditor in new bool[]{ passedIsEditor, !passedIsEditor }){
			foreach(MapProfile profile in Profiles(isEditor)){
				if(profile.mapID == passedMapID){
					return profile;
				}
			}
		}
		return null;
	}

	public static MapProfile GetMapProfileEdit(string passedMapID){
		return GetMapProfile(passedMapID, true);
	}

	public static MapProfile GetMapProfileByArrayID(int passedIndex, bool passedIsEditor){
		return Profiles(passedIsEditor)[passedIndex];
	}

	private static MapProfile[] Profiles(bool passedIsEditor){
		return passedIsEditor ? instance.mapProfilesEdit : instance.mapProfiles;
	}
}
