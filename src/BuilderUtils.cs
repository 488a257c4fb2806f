/*
 * Static helpers that tell how the builder is running, from whether GameManager exists and from
 * its static flags, plus recursive setters for a GameObject's layer and name.
 */
using UnityEngine;

public class BuilderUtils : MonoBehaviour {
	
	//--------------------------------------
	// TOGGLE FUNCTIONS
	//--------------------------------------
	
	public static bool IsInBuilderModeOnline(){

		// Online builder mode needs both a GameManager instance and the editor-server flag.
		if(GameManager.thisInstance != null && GameManager.isEditorServer){

			return true;

		}else{
			return false;
		}
	}

	public static bool IsInEditorOffline(){
		
		// If we are on the actual Main Menu
		if(GameManager.thisInstance == null){
			
			return true;
			
		}else{
			
			return false;
		}
	}
	
	public static bool IsGuest(){
		
		if(GameManager.thisInstance != null && GameManager.isLoggedInAsGuest){
			
			return true;
			
		}else{
			
			return false;
		}
	}
	
	public static bool MeetsBuilderVersion(int passedVersionNumber){
		
		// For example, with the edit profile at version 105, passing 100 gives true and passing
		// 110 gives false.
		if(MapManager.GetMapProfileEdit("18").mapVersionNumber >= passedVersionNumber){
			
			return true;
			
		}else{
		
			return false;
		}
		
	}
	
	public static void SetLayer(GameObject passedGameObject, int passedLayerInt, bool setChildren = false){

		// Applies to the object and then, recursively, to every descendant.
		passedGameObject.layer = passedLayerInt;
		
		if(passedGameObject.transform.childCount > 0){

			for (int i = 0; i < passedGameObject.transform.childCount; ++i) {

				SetLayer(passedGameObject.transform.GetChild(i).gameObject, passedLayerInt, setChildren);
			}
		}
		
	}

    public static void SetName(GameObject passedGameObject, string passedName, bool setChildren = false)
    {

        // Every descendant receives the same name as the root.
        passedGameObject.name = passedName;

        if (passedGameObject.transform.childCount > 0)
        {

            for (int i = 0; i < passedGameObject.transform.childCount; ++i)
            {

                SetName(passedGameObject.transform.GetChild(i).gameObject, passedName, setChildren);
            }
        }

    }
}
