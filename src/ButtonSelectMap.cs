/*
 * Map list button that records its mapID as the selected map in whichever map window is present.
 * It uses the builder's MapWin when CustomMapLoader and MapWin exist, and otherwise the in-game
 * window. The ID must be nonzero and known to the matching loader's customMapProfiles, or the
 * click only logs.
 */
using UnityEngine;

public class ButtonSelectMap : MonoBehaviour {

	public UILabel label;

	public long mapID;

	void OnClick () {
		
		if(mapID != 0){
			// Select Map from EDITOR
			if(CustomMapLoader.instance != null && MapWin.instance != null){
				
				if(CustomMapLoader.instance.customMapProfiles.ContainsKey(mapID)){

					MapWin.instance.selectedMapID = mapID;

				}else{
					UnityEngine.Debug.Log("mapObjects does not contain " + mapID);
				}

			// Select Map Ingame
			}else if(InGameCustomMapLoader.instance != null && InGameMapWin.instance != null){
				
				if(InGameCustomMapLoader.instance.customMapProfiles.ContainsKey(mapID)){
					
					InGameMapWin.instance.selectedMapID = mapID;
					
				}else{
					UnityEngine.Debug.Log("mapObjects does not contain " + mapID);
				}
				
			// Dunno where this was called
			}else{
				
				UnityEngine.Debug.Log("No CustomMapLoader and MapWin, also no InGameCustomMapLoader and InGameMapWin");
				
			}
			
		}else{
			UnityEngine.Debug.Log("No mapID");
		}
	}
}
