/*
 * In Awake, turns on a temporary camera and its AudioListener when running in the builder or when
 * no GameManager exists. When a GameManager exists outside the builder, it destroys this object
 * instead.
 */
using UnityEngine;

public class CheckEditorMode : MonoBehaviour
{
  public GameObject temporaryCamera;
  // Use this for initialization
  void Awake ()
  {
    // if in builder
    if(GameManager.thisInstance!=null && GameManager.isEditorServer==true)
    {
      SetCameraTrue();
    }
    // if not in builder
    else if(GameManager.thisInstance!=null && GameManager.isEditorServer==false)
    {
      Destroy(gameObject);
    }
    else
    {
      SetCameraTrue();
    }
  }

  private void SetCameraTrue()
  {
    if(temporaryCamera!=null)
    {
      temporaryCamera.SetActive(true);
      // The listener is enabled explicitly along with the object, so this camera's listener is
      // active once it is shown.
      temporaryCamera.GetComponent<AudioListener>().enabled=true;
    }
  }


}
