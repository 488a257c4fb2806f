using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a map's scene, then tells GameManager through the callback message.
/// </summary>
public class AssetBundleSceneLoader : MonoBehaviour {

	public void LoadScene(string passedSceneName, string passedCallbackMessage){
		StartCoroutine(LoadSceneRoutine(passedSceneName, passedCallbackMessage));
	}

	private IEnumerator LoadSceneRoutine(string passedSceneName, string passedCallbackMessage){
		Application.LoadLevel(passedSceneName);
		// the level is in place from the next frame on
		yield return null;
		GameManager.thisInstance.SendMessage(passedCallbackMessage);
	}
}
