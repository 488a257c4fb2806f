/*
 * Turns the target, or this object if there is none, around the vertical axis while the pointer
 * drags.
 */
using UnityEngine;

/// <summary>
/// Example script that spins the attached widget with the mouse.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin With Mouse")]
public class SpinWithMouse : MonoBehaviour
{
	public Transform target;
	Transform mTrans;
	public float speed = 1f;

	void Start () { mTrans = transform; }

	void OnDrag (Vector2 delta)
	{
		// Stops the drag from also counting as a click.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

		if (target != null)
		{
			// Dragging 20 pixels right at speed 1 turns by -10 degrees, and multiplying on the
			// left spins about the parent's up axis.
			target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
		}
		else
		{
			mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
		}
	}
}
