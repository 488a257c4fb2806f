/*
 * Scrolls the renderer's shared material texture diagonally, with the offset derived from
 * cloudSpeedX.
 */
using UnityEngine;

public class CloudMover : MonoBehaviour
{
  public float cloudSpeedX=1;
  public float cloudSpeedY=1;

  private float offsetX;
  private float offsetY;

  private float multipliedOffset;
  private float multipliedOffset2;

	// Use this for initialization
	void Start ()
  {
    // Scaled by 0.01: a cloudSpeedX of 1 moves the offset 0.01 per second.
    multipliedOffset=cloudSpeedX*.01f;

	}
	
	void FixedUpdate ()
  {
	  
    // Computed from total time, not accumulated: after 50 s at speed 1, both axes are at 0.5.
    multipliedOffset2=Time.time * multipliedOffset;
    // The shared material is changed, so every renderer that uses it scrolls together.
    renderer.sharedMaterial.mainTextureOffset=new Vector2(multipliedOffset2, multipliedOffset2);

  }
}
