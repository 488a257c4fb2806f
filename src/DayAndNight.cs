using UnityEngine;

/// <summary>
/// Sets camera background, ambient light, fog and sky intensity, either statically or across a
/// 24-hour cycle.
/// </summary>
public class DayAndNight : MonoBehaviour
{
  [System.NonSerialized] public GameObject currentCamera;
  public Color bgStatic;
  public Color ambientStatic;
  public Color ambientStaticRTLights;
  public Color fogStatic;
  public float intensityStatic=1;

  public bool cycleWeather;

  public float intensityTo0Night=0.1f;
  public float intensityTo6Neutral=0.25f;
  public float intensityTo12Day=1f;

  public bool setCameraToColor;
  //CHECK THE TIME
	//When time between 0 - 5.999 its NIGHT
	//When time between 6 - 11.999 its MORNING
	//When time between 12 - 17.999 its DAY
	//When time between 18 - 23.999 its EVENING


  public Color bgTo0Night;
  public Color fogTo0Night;
  public Color bgTo6Neutral;
  public Color fogTo6Neutral;
  public Color bgTo12Day;
  public Color fogTo12Day;

  /// <summary>
  /// Clock in hours from 0 to 24; Start resets it to 12.01, overriding the inspector value.
  /// </summary>
  public float currentTime=12.01f;
  public float clockManipulator=1f;
  private float startTime;

  [System.NonSerialized] public int previousDayPhase=2;
  [System.NonSerialized] public int currenDayPhase=2;
  [System.NonSerialized] public float lerpCounter;
  [System.NonSerialized] public float rate;

  [System.NonSerialized] public float previousTargetIntensity=1f;
  [System.NonSerialized] public float currentTargetIntensity=.5f;

  [System.NonSerialized] public Color previousBGColor;
  [System.NonSerialized] public Color currentBGColor;
  [System.NonSerialized] public Color previousFogColor;
  [System.NonSerialized] public Color currentFogColor;

  private float updateFrequency=2.0f;
  private float lastTime=-1.0f;

  /// <summary>
  /// Seconds between cycle updates: 1 / 2.0 = 0.5.
  /// </summary>
  private float updateFrequencyDivided;

  public void UpdateCameraReference()
  {
    currentCamera=VehicleManager.currentFPSCamera;
  }

  /// <summary>
  /// Cycle step for about every 0.5 seconds while cycleWeather is set; Unity does not call
  /// FixedUpdateOld, so the cycle never runs.
  /// </summary>
  void FixedUpdateOld()
  {
    if(cycleWeather && Time.time>lastTime + updateFrequencyDivided)
    {

      lastTime=Time.time;
      // Time.deltaTime is one frame's delta, not the time since the last run, so the clock
      // advances once per step.
      currentTime+=Time.deltaTime*clockManipulator;

      if(currentTime>=24f)
      {
        // Wraps past midnight, e.g. 24.3 becomes 0.3.
        currentTime=currentTime-24f;
      }

      //0 IS NIGHT
      if(currenDayPhase!=0 && currentTime>0 && currentTime<6)
      {
        previousBGColor=bgTo0Night;
        currentBGColor=bgTo6Neutral;

        previousFogColor=fogTo0Night;
        currentFogColor=fogTo6Neutral;

        previousTargetIntensity=intensityTo0Night;
        currentTargetIntensity=intensityTo6Neutral;

        currenDayPhase=0;
      }
        //1 IS MORNING
      else if(currenDayPhase!=1 && currentTime>6 && currentTime<12)
      {
        previousBGColor=bgTo6Neutral;
        currentBGColor=bgTo12Day;

        previousFogColor=fogTo6Neutral; 
        currentFogColor=fogTo12Day;   

        previousTargetIntensity=intensityTo6Neutral;
        currentTargetIntensity=intensityTo12Day;

        currenDayPhase=1;
      }
        //2 DAY
      else if(currenDayPhase!=2 && currentTime>12 && currentTime<18)
      {
        previousBGColor=bgTo12Day;
        currentBGColor=bgTo6Neutral;

        previousFogColor=fogTo12Day;
        currentFogColor=fogTo6Neutral;

        previousTargetIntensity=intensityTo12Day;
        currentTargetIntensity=intensityTo6Neutral;

        currenDayPhase=2;
      }
        //3 EVENING
      else if(currenDayPhase!=3 && currentTime>18 && currentTime<24)
      {
        previousBGColor=bgTo6Neutral;
        currentBGColor=bgTo0Night;

        previousFogColor=fogTo6Neutral;
        currentFogColor=fogTo0Night;

        previousTargetIntensity=intensityTo6Neutral;
        currentTargetIntensity=intensityTo0Night;

        currenDayPhase=3;
      }

      // A phase change restarts the blend from the phase's start colors.
      if(previousDayPhase!=currenDayPhase)
      {
        previousDayPhase=currenDayPhase;
        lerpCounter=0f;
      }
      // Spreads one phase across 6 clock hours; with clockManipulator 1 the rate is 1/6.
      rate=1f/(6f/clockManipulator);
      // Color.Lerp and Mathf.Lerp clamp at 1, so the blend holds at the target once the counter
      // passes 1.
      lerpCounter+=Time.deltaTime*rate;

      currentCamera.GetComponent<Camera>().backgroundColor=Color.Lerp(previousBGColor, currentBGColor, lerpCounter);
      // Ambient light follows the background colors, not the ambient fields.
      RenderSettings.ambientLight=Color.Lerp(previousBGColor, currentBGColor, lerpCounter);

      // Fog color is only changed when fog is enabled globally.
      if(GameManager.allowEffectFog==true)
      {
        RenderSettings.fogColor=Color.Lerp(previousFogColor, currentFogColor, lerpCounter);
      }

      if(mset.SkyManager.Get().GlobalSky!=null)
      {
        mset.SkyManager.Get().GlobalSky.MasterIntensity=Mathf.Lerp(previousTargetIntensity, currentTargetIntensity, lerpCounter);
        mset.SkyManager.Get().GlobalSky.Apply();
      }

    }

  }

  // Use this for initialization
  void Start ()
  {
    // 1 / 2.0 gives a 0.5-second interval.
    updateFrequencyDivided=1/updateFrequency;

    startTime=Time.time;
    currentTime=12.01f;

    // The cycle starts in the day phase with blend targets that match phase 2.
    if(cycleWeather)
    {
      previousBGColor=bgTo12Day;
      currentBGColor=bgTo6Neutral;

      previousFogColor=fogTo12Day;
      currentFogColor=fogTo6Neutral;

      previousTargetIntensity=intensityTo12Day;
      currentTargetIntensity=intensityTo6Neutral;
    }
    else
    {
      previousBGColor=bgStatic;
      currentBGColor=bgStatic;

      previousFogColor=fogStatic;
      currentFogColor=fogStatic;

      previousTargetIntensity=intensityStatic;
      currentTargetIntensity=intensityStatic;
    }

    // Shadow quality 0 uses ambientStatic; other values use the real-time-lights color.
    if(QualityManager.shadowQualitySelectedID==0)
    {
      RenderSettings.ambientLight=ambientStatic;
    }
    else
    {
      RenderSettings.ambientLight=ambientStaticRTLights;
    }

    if(GameManager.allowEffectFog==true)
    {
      RenderSettings.fogColor=previousFogColor;
    }
    
    if(mset.SkyManager.Get().GlobalSky!=null)
    {
      // Start sets the sky intensity to 1 and ignores the static intensity value.
      mset.SkyManager.Get().GlobalSky.MasterIntensity=1f;
      mset.SkyManager.Get().GlobalSky.Apply();
    }


    // added for live-building for both local and online
    // it is here and not in OnEnable because it needs to execute after VehicleManager is done initializing in Awake
    if(setCameraToColor && VehicleManager.thisInstance!=null)
    {
      VehicleManager.updateCameraClearFlags=CameraClearFlags.SolidColor;
      VehicleManager.UpdateCameraSelectedEvent+=this.UpdateCameraReference;
      UpdateCameraReference();
    }

    // if the above fails to return a camera, or if it is not being used because the player is still using the old camera system
    else if(Camera.main!=null)
    {
      currentCamera=Camera.main.gameObject;
    }

    if(QualityManager.instance!=null)
    {
      QualityManager.UpdateShadowQualityEvent+=this.UpdateShadowQuality;
    }

    // sets the cameras color in while live-building or in old camera system
    currentCamera.GetComponent<Camera>().backgroundColor=previousBGColor;
    if(VehicleManager.thisInstance!=null)
    {
      VehicleManager.thisInstance.SetCameraBGColor(previousBGColor);
    }



  }

  /// <summary>
  /// The shadow event is removed whether or not a VehicleManager still exists, as it was added
  /// without that check.
  /// </summary>
  void OnDestroy()
  {
    if(VehicleManager.thisInstance!=null)
    {
      VehicleManager.UpdateCameraSelectedEvent-=this.UpdateCameraReference;
    }

    if(QualityManager.instance!=null)
    {
      QualityManager.UpdateShadowQualityEvent-=this.UpdateShadowQuality;
    }
  }

  public void UpdateShadowQuality(int passedInt)
  {

    if(passedInt==0)
    {
      RenderSettings.ambientLight=ambientStatic;
    }
    else
    {
      RenderSettings.ambientLight=ambientStaticRTLights;
    }

  }

}
