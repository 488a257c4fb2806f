/*
 * NGUI click handler that makes its prefabTypeID the type to place next; an ID of 0 counts as
 * unset and only logs.
 */
using UnityEngine;

public class ButtonAddObject : MonoBehaviour {

	public UILabel label;

	public int prefabTypeID;

	void OnClick () {

		if(BuilderManager.instance != null){
			
			if(prefabTypeID != 0){

				UnityEngine.Debug.Log("set uniqueObjectTypeID = " + prefabTypeID);

				BuilderManager.instance.selectedPrefabTypeIDToAdd = prefabTypeID;
				
			}else{
				UnityEngine.Debug.Log("No uniqueObjectTypeID");
			}
			
		}else{
			UnityEngine.Debug.Log("No EditorManager");
		}
	}
}
