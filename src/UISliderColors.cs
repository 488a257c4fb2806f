/*
 * Blends evenly through the colors array along the bar's value, keeping the sprite's own alpha.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a slider makes the sprite's color change based on slider progress.
/// </summary>

[RequireComponent(typeof(UIProgressBar))]
[AddComponentMenu("NGUI/Examples/Slider Colors")]
public class UISliderColors : MonoBehaviour
{
	public UISprite sprite;
	UIProgressBar mBar;
	
	public Color[] colors = new Color[]
	{
		Color.red,
		Color.yellow,
		Color.green,
	};
	
	void Start ()
	{
		mBar = GetComponent<UIProgressBar>();
		// Runs once at start so the color is right before the first frame.
		Update();
	}
	
	void Update ()
	{
		if (sprite == null || colors.Length == 0) return;
		float val = mBar.value;
		// With three colors, value 0.75 gives 1.5, which is index 1, halfway from yellow to green.
		// Value 1 gives index 2, the last color.
		val *= (colors.Length - 1);
		int index = Mathf.FloorToInt(val);
		Color c = colors[0];
		
		if (index >= 0)
		{
			if (index + 1 < colors.Length)
			{
				float f = val - index;
				c = Color.Lerp(colors[index], colors[index + 1], f);
			}
			else if (index < colors.Length)
			{
				c = colors[index];
			}
			else
			{
				c = colors[colors.Length - 1];
			}
		}
		c.a = sprite.color.a;
		sprite.color = c;
	}
}
