/*
 * Turns this object's light on or off to match GameManager.allowEffectAdvancedTextures. Start
 * applies the flag once, and Update polls it about once per second, reapplying only when it
 * changes.
 */
using UnityEngine;

public class LightQualityController : MonoBehaviour 
{

    private int cachedGameQuality;
    private bool cachedAllowEffectShadows;
	
	private bool cachedAllowEffectRealLights= true;
	
		float updateFrequency = 1;
		float lastTime = -1;
	
	void Start () 
    {
	 cachedAllowEffectShadows = GameManager.allowEffectShadows;
     // The real-lights cache follows the advanced-textures flag, not a separate lights flag.
     cachedAllowEffectRealLights = GameManager.allowEffectAdvancedTextures;
		
	  UpdateLight();
	}

    void Update()
    {
        if (Time.time > (lastTime + 1f / updateFrequency))
        {
            if (cachedAllowEffectRealLights != GameManager.allowEffectAdvancedTextures)
            {
                cachedAllowEffectRealLights = GameManager.allowEffectAdvancedTextures;
                UpdateLight();
            }
            lastTime = Time.time;
        }
    }
	
	/// <summary>
	/// Sets hard shadows or none from the shadow flag cached at Start; the Update loop does not
	/// refresh that flag.
	/// </summary>
	void UpdateShadows()
	{
		
		if(cachedAllowEffectShadows)
		{
			light.shadows = LightShadows.Hard;
		}
		else
		{
			light.shadows = LightShadows.None;
		}
	}
	
	void UpdateLight()
	{
		if(cachedAllowEffectRealLights)
		{
			light.enabled = true;
		}
		else
		{
            light.enabled = false;
		}
	}
}
