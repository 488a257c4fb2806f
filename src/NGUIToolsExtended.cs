using UnityEngine;

public static class NGUIToolsExtended
{
	/// <summary>
	/// The point of the UI camera's view that covers a world position seen by the world camera.
	/// </summary>
	public static Vector3 UIPositionAtGameObjectPosition(Camera worldCamera, Camera uiCamera, Vector3 passedPosition)
	{
		Vector3 viewportPoint = worldCamera.WorldToViewportPoint(passedPosition);
		viewportPoint.z = 0f;
		return uiCamera.ViewportToWorldPoint(viewportPoint);
	}

	public static Vector3 UIVector3FloorToInt(Vector3 passedVector)
	{
		return new Vector3(Mathf.FloorToInt(passedVector.x), Mathf.FloorToInt(passedVector.y), Mathf.FloorToInt(passedVector.z));
	}
}
