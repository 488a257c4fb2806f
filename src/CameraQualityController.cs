/*
 * Keeps camera settings in step with QualityManager's draw-distance, bloom and glare selections.
 * While enabled, it listens to QualityManager's static events. On each enable it also applies the
 * current selections at once, so the camera matches settings chosen while it was disabled. The
 * bloom and glare handlers switch the assigned effect scripts on or off for IDs 0 and 1.
 */
using UnityEngine;

public class CameraQualityController : MonoBehaviour
{

  private int cachedGameQuality;

  private bool cachedAllowEffectBloom;
  private bool cachedAllowEffectGlare;
  private bool cachedAllowEffectColorCorrection;
  private bool cachedAllowEffectAntiAlias;

  private float updateFrequency=1.0f;
  private float lastTime=-1.0f;

  public glareFxCheapMobile glareFxCheapMobileScript;
  public MobileBloom mobileBloomScript;

	void OnStart ()
  {
    
  }
	void OnEnable ()
  {
		QualityManager.UpdateCameraDrawDistanceEvent+=this.UpdateCameraDrawDistance;
		QualityManager.UpdateBloomQualityEvent+=this.UpdateBloomQuality;
		QualityManager.UpdateGlareQualityEvent+=this.UpdateGlareQuality;

    // Applied directly as well as subscribed, so the current selection takes effect without
    // waiting for the next event.
    UpdateCameraDrawDistance(QualityManager.cameraDrawDistanceSelectedID);
    UpdateBloomQuality(QualityManager.bloomQualitySelectedID);
    UpdateGlareQuality(QualityManager.glareQualitySelectedID);

	}

	void OnDisable ()
  {
		// Removes the same handlers that OnEnable adds, so the static events hold no reference to
		// a disabled or destroyed component.
		QualityManager.UpdateCameraDrawDistanceEvent-=this.UpdateCameraDrawDistance;
		QualityManager.UpdateBloomQualityEvent-=this.UpdateBloomQuality;
		QualityManager.UpdateGlareQualityEvent-=this.UpdateGlareQuality;
    
  }

  private void UpdateColorCorrection()
  {
  }
  private void UpdateCameraDrawDistance(int passedInt)
  {
 		// The passed ID is ignored; every call sets the far clip plane to 4000.
 		camera.farClipPlane=4000;
  }

  public void UpdateBloomQuality(int passedInt)
  {
    if(mobileBloomScript!=null)
    {
      // 0 disables and 1 enables the effect; any other ID, or an unassigned script, leaves it as
      // it is.
      if(passedInt==0)
      {
        mobileBloomScript.enabled=false;
      }
      else if(passedInt==1)
      {
        mobileBloomScript.enabled=true;
      }
    }
  }
  public void UpdateGlareQuality(int passedInt)
  {
    if(glareFxCheapMobileScript!=null)
    {
      if(passedInt==0)
      {
        glareFxCheapMobileScript.enabled=false;
      }
      else if(passedInt==1)
      {
        glareFxCheapMobileScript.enabled=true;
      }
    }
  }

}
