/*
 * Keeps each graphics option as a static selected index into a static label list, so choices
 * survive scene changes while the component instance belongs to one scene. Setters either push the
 * choice straight into Unity's QualitySettings or Application, or raise a static event for
 * subscribing scene scripts. Lighting only stores its choice. Awake re-applies the four
 * engine-backed options so a new scene starts from the stored choices, while the event-driven ones
 * are not raised there.
 */
using UnityEngine;
using System;

/// <summary>
/// The graphics settings: a label list per setting and the selected entry of each. Setting an ID
/// wraps it into its list, applies it and raises the setting's event.
/// </summary>
public class QualityManager : MonoBehaviour {

	public static QualityManager instance;

	public static string[] shaderQuality = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
	public static string[] textureQuality = { "Full", "Half", "Quarter" };
	public static string[] shadowQuality = { "Off", "On" };
	public static string[] frameRate = { "30", "60" };
	public static string[] cameraDrawDistance = { "Near", "Medium", "Far" };
	public static string[] bloomQuality = { "Off", "On" };
	public static string[] glareQuality = { "Off", "On" };
	public static string[] antiAliasQuality = { "Off", "2x", "4x", "8x" };
	public static string[] lightingQuality = { "Low", "High" };
	public static string[] fogQuality = { "Off", "Fog", "Sunshine" };

	public static event Action<int> UpdateCameraDrawDistanceEvent;
	public static event Action<bool> UpdateBuildingVisibilityEvent;
	public static event Action<int> UpdateBloomQualityEvent;
	public static event Action<int> UpdateGlareQualityEvent;
	public static event Action<int> UpdateShadowQualityEvent;
	public static event Action<int> UpdateFogQualityEvent;

	/// <summary>
	/// The defaults pick Fantastic shaders, shadows on, 60 fps, medium draw distance, bloom on,
	/// glare on, high lighting and Fog. Texture and anti-alias start at index 0, which is full size
	/// and off.
	/// </summary>
	private static int _shaderQualitySelectedID = 5;
	private static int _textureQualitySelectedID;
	private static int _shadowQualitySelectedID = 1;
	private static int _frameRateSelectedID = 1;
	private static int _cameraDrawDistanceSelectedID = 1;
	private static int _bloomQualitySelectedID = 1;
	private static int _glareQualitySelectedID = 1;
	private static int _antiAliasQualitySelectedID;
	private static int _lightingQualitySelectedID = 1;
	private static int _fogQualitySelectedID = 1;

	void Awake () {
		instance = this;

		// the engine starts with what the settings hold
		shaderQualitySelectedID = _shaderQualitySelectedID;
		textureQualitySelectedID = _textureQualitySelectedID;
		frameRateSelectedID = _frameRateSelectedID;
		antiAliasQualitySelectedID = _antiAliasQualitySelectedID;
	}

	void OnDestroy () {
		if(instance == this){
			instance = null;
		}
	}

	/// <summary>
	/// Keeps an ID inside a list of the given length: one past the end gives 0, -1 the last entry.
	/// </summary>
	private static int Wrap(int passedID, int passedLength){
		// Values beyond the ends are clamped to the far end rather than stepped: for a length of
		// 3, 7 gives 0 and -5 gives 2.
		if(passedID < 0){
			return passedLength - 1;
		}
		if(passedID > passedLength - 1){
			return 0;
		}
		return passedID;
	}

	public static int shaderQualitySelectedID{
		get{ return _shaderQualitySelectedID; }
		set{
			_shaderQualitySelectedID = Wrap(value, shaderQuality.Length);
			// The index is used directly as a project quality level, so the label order must match
			// those levels.
			QualitySettings.SetQualityLevel(_shaderQualitySelectedID);
			GameManager.cachedGameQuality = _shaderQualitySelectedID;
		}
	}

	public static int textureQualitySelectedID{
		get{ return _textureQualitySelectedID; }
		set{
			_textureQualitySelectedID = Wrap(value, textureQuality.Length);
			// The index is the number of mip levels skipped: 0 is full size, 1 is half, 2 is
			// quarter.
			QualitySettings.masterTextureLimit = _textureQualitySelectedID;
		}
	}

	public static int shadowQualitySelectedID{
		get{ return _shadowQualitySelectedID; }
		set{
			_shadowQualitySelectedID = Wrap(value, shadowQuality.Length);
			// With no subscribers the new value is only stored.
			if(UpdateShadowQualityEvent != null){
				UpdateShadowQualityEvent(_shadowQualitySelectedID);
			}
		}
	}

	public static int frameRateSelectedID{
		get{ return _frameRateSelectedID; }
		set{
			_frameRateSelectedID = Wrap(value, frameRate.Length);
			// The label text is parsed, so each frameRate entry must stay a plain integer; index 1
			// sets 60.
			Application.targetFrameRate = int.Parse(frameRate[_frameRateSelectedID]);
		}
	}

	/// <summary>
	/// Only the farthest draw distance shows every building.
	/// </summary>
	public static int cameraDrawDistanceSelectedID{
		get{ return _cameraDrawDistanceSelectedID; }
		set{
			_cameraDrawDistanceSelectedID = Wrap(value, cameraDrawDistance.Length);
			// With three entries, index 2 sends true to the visibility event and 0 or 1 send
			// false. The draw-distance event is raised first.
			if(UpdateCameraDrawDistanceEvent != null){
				UpdateCameraDrawDistanceEvent(_cameraDrawDistanceSelectedID);
			}
			if(UpdateBuildingVisibilityEvent != null){
				UpdateBuildingVisibilityEvent(_cameraDrawDistanceSelectedID == cameraDrawDistance.Length - 1);
			}
		}
	}

	public static int bloomQualitySelectedID{
		get{ return _bloomQualitySelectedID; }
		set{
			_bloomQualitySelectedID = Wrap(value, bloomQuality.Length);
			if(UpdateBloomQualityEvent != null){
				UpdateBloomQualityEvent(_bloomQualitySelectedID);
			}
		}
	}

	public static int glareQualitySelectedID{
		get{ return _glareQualitySelectedID; }
		set{
			_glareQualitySelectedID = Wrap(value, glareQuality.Length);
			if(UpdateGlareQualityEvent != null){
				UpdateGlareQualityEvent(_glareQualitySelectedID);
			}
		}
	}

	/// <summary>
	/// Entry N past "Off" gives 2 to the power N samples.
	/// </summary>
	public static int antiAliasQualitySelectedID{
		get{ return _antiAliasQualitySelectedID; }
		set{
			_antiAliasQualitySelectedID = Wrap(value, antiAliasQuality.Length);
			// Index 0 gives 0 rather than 1 << 0, which would be 1; indices 1 to 3 give 2, 4 and
			// 8.
			QualitySettings.antiAliasing = _antiAliasQualitySelectedID == 0 ? 0 : 1 << _antiAliasQualitySelectedID;
		}
	}

	public static int lightingQualitySelectedID{
		get{ return _lightingQualitySelectedID; }
		// Only stored, with no engine call or event, so nothing changes on screen from this
		// setter.
		set{ _lightingQualitySelectedID = Wrap(value, lightingQuality.Length); }
	}

	public static int fogQualitySelectedID{
		get{ return _fogQualitySelectedID; }
		set{
			_fogQualitySelectedID = Wrap(value, fogQuality.Length);
			// Subscribers get the wrapped index: 0 off, 1 Fog, 2 Sunshine.
			if(UpdateFogQualityEvent != null){
				UpdateFogQualityEvent(_fogQualitySelectedID);
			}
		}
	}
}
