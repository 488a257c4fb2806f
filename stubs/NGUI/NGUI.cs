// Stand-in for the NGUI user-interface library: widgets, labels, inputs, popup lists, progress bars, tweeners, UICamera and NGUITools.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
	/// <summary>The scene's wiring: what runs when the player submits the text.</summary>
	public List<Action> onSubmit = new List<Action>();
}

public class UIPopupList : MonoBehaviour
{
	/// <summary>The list whose change is being notified; set only while its callbacks run.</summary>
	public static UIPopupList current;
	/// <summary>The scene's wiring: what runs when the selection changes.</summary>
	public List<Action> onChange = new List<Action>();
	string selection = string.Empty;
	public string value
	{
		get { return selection; }
		set
		{
			selection = value;
			UIPopupList previous = current;
			current = this;
			foreach (Action callback in onChange.ToArray()) callback();
			current = previous;
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose change is being notified; set only while its callbacks run.</summary>
	public static UIProgressBar current;
	public List<Action> onChange = new List<Action>();
	float progress;
	public float value
	{
		get { return progress; }
		set
		{
			progress = Mathf.Clamp01(value);
			UIProgressBar previous = current;
			current = this;
			foreach (Action callback in onChange.ToArray()) callback();
			current = previous;
		}
	}
}

public class UITweener : MonoBehaviour
{
	public float duration = 1f;
}

/// <summary>Scales itself so that a unit under it is a screen pixel, as NGUI's pixel-perfect root does.</summary>
public class UIRoot : MonoBehaviour
{
	void Awake() { float scale = 2f / Screen.height; transform.localScale = new Vector3(scale, scale, scale); }
}
public class UIScrollView : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public Vector2 pos;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	/// <summary>The UI camera handling the current event.</summary>
	public static Camera currentCamera;
	/// <summary>The touch or click being handled; the host sets its position.</summary>
	public static MouseOrTouch currentTouch = new MouseOrTouch();
}

public static class NGUITools
{
	/// <summary>The first enabled camera of an active object whose culling mask takes the layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (GameObject go in Engine.AllObjects())
		{
			Camera c = go.GetComponent<Camera>();
			if (c != null && c.enabled && go.activeInHierarchy && (c.cullingMask & (1 << layer)) != 0) return c;
		}
		return null;
	}
}

public static class RealTime
{
	public static float deltaTime { get { return Time.deltaTime; } }
}
