using UnityEngine;

/// <summary>
/// Bright colours the menu uses for mode labels and warnings.
/// </summary>
public static class ColorsCustom
{
	public static Color redBright = new Color(1f, 0.2f, 0.2f);
	public static Color greenBright = new Color(0.2f, 1f, 0.2f);
	public static Color cyanBright = new Color(0.2f, 1f, 1f);
	public static Color magentaBright = new Color(1f, 0.2f, 1f);
}
