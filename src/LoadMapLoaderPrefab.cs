using UnityEngine;

/// <summary>
/// Component with empty Start and Update; it has no behavior.
/// </summary>
public class LoadMapLoaderPrefab : MonoBehaviour
{

	// Use this for initialization
	void Start ()
  {
	
	}
	
	// Update is called once per frame
	void Update ()
  {
	
	}
}
