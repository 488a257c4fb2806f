using UnityEngine;

public static class MathUtilsExtended
{
	/// <summary>
	/// Rounds to one decimal place, e.g. 12.34 gives 12.3.
	/// </summary>
	public static float FloatRound1Dec(float passedFloat)
	{
		return (float)System.Math.Round(passedFloat, 1);
	}
}
