using UnityEngine;

/// <summary>
/// Activates the target in a game that is not the builder; in the builder, or with no GameManager,
/// destroys it.
/// </summary>
public class DestroyInBuilder : MonoBehaviour
{

  public GameObject gObjectToDestroy;

	/// <summary>
	/// The target defaults to this object when none is assigned.
	/// </summary>
	void Awake ()
  {
    // if not in Editor, activate the object!
    if(GameManager.thisInstance!=null && GameManager.isEditorServer==false)
    {
      if(gObjectToDestroy!=null)
      {
        gObjectToDestroy.SetActive(true);
      }
      else
      {
        gameObject.SetActive(true);
      }
    }
    // if in the editor, destroy the object!
    else if(gObjectToDestroy!=null)
    {
      Destroy(gObjectToDestroy);
    }
    else
    {
      Destroy(gameObject);
    }
	}
	
}
