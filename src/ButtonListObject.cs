/*
 * Click handler for a list entry: it selects its map object through
 * BuilderManager.selectedObjectID, which triggers the selection visuals. An ID of 0, or one
 * missing from mapObjects, only logs.
 */
using UnityEngine;

public class ButtonListObject : MonoBehaviour {
	
	public UILabel label;
	
	public long objectID;

	public ButtonProperties buttonProperties;
	
	void OnClick () {
		
		if(BuilderManager.instance != null){
			
			if(objectID != 0){
				
				if(BuilderActions.instance.mapObjects.ContainsKey(objectID)){
					
					BuilderManager.instance.selectedObjectID = objectID;
					
				}else{
					
					UnityEngine.Debug.Log("mapObjects does not contain " + objectID);
					
				}
				
			}else{
				
				UnityEngine.Debug.Log("No objectID");
				
			}
			
		}else{
			
			UnityEngine.Debug.Log("No EditorManager");
			
		}
	}
}
