/*
 * Instantiates a copy of a Resources asset through a coroutine run on the instance that Start
 * publishes.
 */
using UnityEngine;
using System.Collections;

public class LoadResource : MonoBehaviour
{
    public static LoadResource thisInstance;
    void Start()
    {
        thisInstance = this;
    }

    public static IEnumerator LoadResourceRoutine(string objectToLoad)
    {
        Object loadedObject = GameObject.Instantiate(Resources.Load(objectToLoad));
        yield return loadedObject;
    }

    public static T Load<T>(string objectToLoad)
    {
        // Depends on thisInstance, so it only works after some LoadResource has run Start.
        return thisInstance.StartCoroutine<T>(LoadResourceRoutine(objectToLoad)).returnVal;
    }
}
