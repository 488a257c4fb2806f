/*
 * Pans the builder camera with a one-finger touch drag and steps its height up or down to zoom.
 * Panning moves the root object while zooming moves the child. The pan speed is derived from the
 * child's height, so a drag covers more ground when zoomed out. After each camera change, the
 * active gizmos are repositioned through BuilderManager.
 */
using UnityEngine;

public class BuilderCameraActions : MonoBehaviour
{
	public static BuilderCameraActions instance;
	public Camera builderCamera;
	public GameObject builderCameraRoot;
	public GameObject builderCameraChild;
	
	/// <summary>
	/// While true, touch drags are left to the UI and the camera does not pan.
	/// </summary>
	[System.NonSerialized]
	public bool uiCameraIsDragging = false;
	
	private float screenScrollSpeed = 0.1f; //Not const because it's based off zoom level
	private float mouseScrollSpeed = 4.0f;
	
	private Vector2 touchDeltaPosition;

	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}

	void Update()
	{
		if(Input.touchCount > 0) //Screen Scrolling
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved && uiCameraIsDragging == false) //Screen only
			{
				// Speed is 1% of the child's height: at y = 50, a 10-pixel drag moves the root 5
				// units.
				screenScrollSpeed = (builderCameraChild.transform.position.y) * 0.01f;
			
				touchDeltaPosition = Input.GetTouch(0).deltaPosition;
				
				builderCameraRoot.transform.Translate(-touchDeltaPosition.x * screenScrollSpeed, builderCameraRoot.transform.position.y, -touchDeltaPosition.y * screenScrollSpeed);
				
				BuilderManager.instance.UpdateAllActiveGizmoPositions();
			}
		}
	}
	
	public void ZoomIn ()
	{
		// Zooming in stops once the child is at 11 or below; from 16, one step reaches 11 and
		// further calls do nothing.
		if(builderCameraChild.transform.position.y > 11)
		{
			Vector3 newBuilderCameraChildPos = builderCameraChild.transform.position;
			newBuilderCameraChildPos.y = newBuilderCameraChildPos.y - 5;
			
			builderCameraChild.transform.position = newBuilderCameraChildPos;
			BuilderManager.instance.UpdateAllActiveGizmoPositions();
		}
	}
	
	public void ZoomOut ()
	{
		// Zooming out steps 5 units while the child is below 150, so from 149 one step reaches
		// 154.
		if(builderCameraChild.transform.position.y < 150)
		{
			Vector3 newBuilderCameraChildPos = builderCameraChild.transform.position;
			newBuilderCameraChildPos.y = newBuilderCameraChildPos.y +5;
			
			builderCameraChild.transform.position = newBuilderCameraChildPos;
			BuilderManager.instance.UpdateAllActiveGizmoPositions();
		}
	}
}
