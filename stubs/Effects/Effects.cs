// Stand-in for the rendering effects the scenes use (Sunshine, Marmoset's mset.SkyManager, MobileBloom, glareFxCheapMobile, SunShafts, the water's PlanarReflection and WaterBase): components whose settings are kept as state.
using UnityEngine;

public class Sunshine : MonoBehaviour
{
	public static Sunshine Instance;
	void Awake() { Instance = this; }
	void OnDestroy() { if (Instance == this) Instance = null; }
}

public class MobileBloom : MonoBehaviour { }
public class glareFxCheapMobile : MonoBehaviour { }
public class SunShafts : MonoBehaviour { public Transform sunTransform; }
public class PlanarReflection : MonoBehaviour { }

public enum WaterQuality { High = 2, Medium = 1, Low = 0 }

public class WaterBase : MonoBehaviour
{
	public WaterQuality waterQuality = WaterQuality.High;
	public bool edgeBlend = true;
}

namespace mset
{
	public class Sky : MonoBehaviour
	{
		public float MasterIntensity = 1f;
		/// <summary>The intensity last applied to the scene.</summary>
		public float appliedIntensity = 1f;
		public void Apply() { appliedIntensity = MasterIntensity; }
	}

	public class SkyManager : MonoBehaviour
	{
		static SkyManager instance;
		public Sky GlobalSky;
		void Awake() { instance = this; }
		/// <summary>The scene's sky manager, made on first use when the scene has none.</summary>
		public static SkyManager Get()
		{
			if (instance == null) instance = new GameObject("Sky Manager").AddComponent<SkyManager>();
			return instance;
		}
	}
}
