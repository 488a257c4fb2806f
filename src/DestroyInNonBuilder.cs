using UnityEngine;

/// <summary>
/// The reverse of DestroyInBuilder: destroys the target outside the builder and activates it
/// otherwise.
/// </summary>
public class DestroyInNonBuilder : MonoBehaviour
{

  public GameObject gObjectToDestroy;

	/// <summary>
	/// A missing GameManager counts as builder mode here, so the object is activated.
	/// </summary>
	void Awake ()
  {
    // if not in Editor, destroy the object!
    if(GameManager.thisInstance!=null && GameManager.isEditorServer==false)
    {
      if(gObjectToDestroy!=null)
      {
        Destroy(gObjectToDestroy);
      }
      else
      {
        Destroy(gameObject);
      }
    }
    // if in the editor, activate the object!
    else if(gObjectToDestroy!=null)
    {
      gObjectToDestroy.SetActive(true);
    }
    else
    {
      gameObject.SetActive(true);
    }
	}
	
}
