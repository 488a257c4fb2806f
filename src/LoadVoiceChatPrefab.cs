/*
 * Makes one child copy of a prefab under this object when LoadVoicePrefab is first called; other
 * code reaches it through the static instance set in Start.
 */
using UnityEngine;

public class LoadVoiceChatPrefab : MonoBehaviour
{

    public GameObject prefabToLoad;

    public static LoadVoiceChatPrefab thisInstance;

    private bool isLoaded = false;
    [System.NonSerialized]
    public GameObject loadedPrefab;
    
    void Start()
    {
        thisInstance = this;
    }
    
    public void LoadVoicePrefab()
    {
        // Loads only once per component, even if called again.
        if (isLoaded == false)
        {
            if (prefabToLoad != null)
            {
                loadedPrefab = Instantiate(prefabToLoad) as GameObject;
                loadedPrefab.transform.parent = gameObject.transform;
            }
            // Set even when prefabToLoad is null, so assigning a prefab afterwards loads nothing.
            isLoaded = true;
        }
    }
}
