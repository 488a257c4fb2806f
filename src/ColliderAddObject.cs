/*
 * Handles clicks on the placement collider by casting a ray from the click point through rayCamera
 * and creating the selected prefab type where the ray hits. With a GameManager, creation is
 * requested from GameManager; without one, BuilderActions takes a fresh ID from its counter and
 * adds the object directly. In both cases selectNextObjectAdded is set.
 */
using UnityEngine;
using DG.Tweening;

public class ColliderAddObject : MonoBehaviour {
	
	public LayerMask rayLayerMask;
	public Camera rayCamera;

	void OnClick(){
		
		if(BuilderManager.instance != null){

			// can build if offline, or if online and no menu screen is open
			if(GameManager.thisInstance == null || (GameManager.thisInstance != null && GameManagerMenu.thisInstance.displayScreenType == GameManagerMenu.DisplayScreenTypes.None)){

				if(BuilderManager.instance.selectedPrefabTypeIDToAdd != 0){
					
					if(rayCamera != null){
						
						// The collider is off during the raycast so the ray cannot stop on this
						// click surface; it is re-enabled whether or not anything was hit.
						GetComponent<Collider>().enabled = false;
						
						RaycastHit rayHit = new RaycastHit();
						
						Ray ray = rayCamera.ScreenPointToRay(UICamera.currentTouch.pos);
						
						if (Physics.Raycast(ray, out rayHit, 2000f, rayLayerMask)) {

							if(GameManager.thisInstance != null){

								// Indexing the prefab dictionary throws KeyNotFoundException if
								// the selected type was never registered.
								GameManager.thisInstance.RequestAddMapObjectDetailed(BuilderManager.instance.selectedPrefabTypeIDToAdd, BuilderObjects.instance.mapObjectPrefabsDictionary[BuilderManager.instance.selectedPrefabTypeIDToAdd].displayName, false, 1, true, rayHit.point.x, rayHit.point.y, rayHit.point.z, 0);

								BuilderActions.instance.selectNextObjectAdded = true;

							}else{
								// The counter is increased before use, so with the counter at 4
								// and a prefab named Wall, the new object gets ID 5 and the name
								// Wall5.
								BuilderActions.instance.mapObjectsUniqueIDCounter += 1;
								
								long tempID = BuilderActions.instance.mapObjectsUniqueIDCounter;
								
								string tempDisplayName = BuilderObjects.instance.mapObjectPrefabsDictionary[BuilderManager.instance.selectedPrefabTypeIDToAdd].displayName + BuilderActions.instance.mapObjectsUniqueIDCounter.ToString();
								
								BuilderActions.instance.AddMapObject(tempID, tempDisplayName, BuilderManager.instance.selectedPrefabTypeIDToAdd, false, 1, true, rayHit.point.x, rayHit.point.y, rayHit.point.z, 0);

								BuilderActions.instance.selectNextObjectAdded = true;
							}

						}

						GetComponent<Collider>().enabled = true;
						
					}
					
				}else{

					UnityEngine.Debug.Log("No selectedUniqueObjectTypeID in EditorManager");

				}

			}

		}else{

			UnityEngine.Debug.Log("No EditorManager instance");

		}

	}
	
}
