/*
 * Tilts the object from its starting rotation toward the mouse, yawing up to degrees.x and
 * pitching up to degrees.y.
 */
using UnityEngine;

/// <summary>
/// Example script that makes the attached widget follow the mouse.
/// </summary>

[AddComponentMenu("NGUI/Examples/Pan With Mouse")]
public class PanWithMouse : MonoBehaviour
{
	Transform mTrans;
	Quaternion mStart;
	Vector2 mRot = Vector2.zero;

	public Vector2 degrees = new Vector2(5f, 3f);
	public float range = 1f;

	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}

	void Update ()
	{
		float delta = RealTime.deltaTime;

		Vector3 pos = Input.mousePosition;

		float halfWidth  = Screen.width  * 0.5f;
		float halfHeight = Screen.height * 0.5f;

		if (range < 0.1f) range = 0.1f;

		// Gives the offset from screen center as -1..1, scaled by range. On a 1000-pixel-wide
		// screen with range 1, mouse x 750 gives 0.5, which is a 2.5 degree yaw.
		float x = Mathf.Clamp((pos.x - halfWidth)  / halfWidth  / range, -1f, 1f);
		float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight / range, -1f, 1f);

		mRot = Vector2.Lerp(mRot, new Vector2(x, y), delta * 5f);
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0f);
	}
}
