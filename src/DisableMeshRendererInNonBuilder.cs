using UnityEngine;

/// <summary>
/// Hides the renderer outside the builder but keeps the object and its colliders.
/// </summary>
public class DisableMeshRendererInNonBuilder : MonoBehaviour
{


  // Use this for initialization
  void Start ()
  {
    // if not in Editor, hide the mesh!
    if(GameManager.thisInstance!=null && GameManager.isEditorServer==false)
    {
      if(transform.renderer!=null)
      {
        transform.renderer.enabled=false;
      }

    }
  }
}
