/*
 * LoadPrefab toggles: the first call instantiates prefabToLoad as a child of this object, the next
 * call destroys that instance, and the calls keep alternating.
 */
using UnityEngine;

public class LoadSunshine : MonoBehaviour
{

  public GameObject prefabToLoad;
  private bool isLoaded;
  private GameObject loadedPrefab;


  private void Start()
  {
	
	}

  public void LoadPrefab()
  {
    if(isLoaded==false)
    {
      if(prefabToLoad!=null)
      {
        loadedPrefab= (GameObject)Instantiate(prefabToLoad);
        loadedPrefab.transform.parent=gameObject.transform;
      }

      // Marked loaded even when no prefab is assigned, so the next call takes the destroy branch.
      isLoaded=true;
    }
    else
    {
      Destroy(loadedPrefab);
      isLoaded=false;
    }

  }

}
