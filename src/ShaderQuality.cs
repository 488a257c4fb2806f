using UnityEngine;

/// <summary>
/// Example script used in the Shader Quality example. Attach it to the quality label.
/// </summary>

[AddComponentMenu("NGUI/Examples/Shader Quality")]
[ExecuteInEditMode]
public class ShaderQuality : MonoBehaviour
{
	int mCurrent = 600;

	void Update ()
	{
		// Quality level 0 gives 100, level 5 gives 600.
		int newSetting = (QualitySettings.GetQualityLevel() + 1) * 100;

		// Writes only on change, not every frame.
		if (mCurrent != newSetting)
		{
			mCurrent = newSetting;
			Shader.globalMaximumLOD = mCurrent;
		}
	}
}
