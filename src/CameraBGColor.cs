/*
 * At start, applies the inspector color as the camera background. When a VehicleManager exists,
 * the color goes to the current FPS camera and to VehicleManager, and solid-color clearing is
 * forced. Otherwise it goes to the main camera.
 */
using UnityEngine;

public class CameraBGColor : MonoBehaviour
{

  public Color bgColor;

	// Use this for initialization
	void Start ()
  {
    if(VehicleManager.thisInstance!=null)
    {
      VehicleManager.updateCameraClearFlags=CameraClearFlags.SolidColor;
      VehicleManager.currentFPSCamera.camera.backgroundColor=bgColor;
    }
    else
    {
      Camera.main.backgroundColor=bgColor;
    }

    if(VehicleManager.thisInstance!=null)
    {
      VehicleManager.thisInstance.SetCameraBGColor(bgColor);
    }
  }
  
}
