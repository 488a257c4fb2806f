using UnityEngine;
using System;

/// <summary>
/// Which vehicle the player drives, and the player and camera that the in-world scripts measure
/// from.
/// </summary>
public class VehicleManager : MonoBehaviour {

	public static VehicleManager thisInstance;

	public enum VehicleTypes { None, SoldierController }

	public GameObject fpsPlayer;
	public GameObject fpsCamera;

	public static GameObject currentFPSPlayer;
	public static GameObject currentFPSCamera;
	public static VehicleTypes currentVehicleType = VehicleTypes.None;
	public static CameraClearFlags updateCameraClearFlags = CameraClearFlags.Skybox;

	public static event Action UpdateCameraSelectedEvent;

	void Awake () {
		thisInstance = this;
		currentFPSPlayer = fpsPlayer;
		currentFPSCamera = fpsCamera;
		SetVehicleType(VehicleTypes.SoldierController);
	}

	void OnDestroy () {
		if(thisInstance == this){
			thisInstance = null;
			currentFPSPlayer = null;
			currentFPSCamera = null;
			currentVehicleType = VehicleTypes.None;
		}
	}

	/// <summary>
	/// The soldier is in the world only while it is the vehicle.
	/// </summary>
	public void SetVehicleType(VehicleTypes passedVehicleType){
		currentVehicleType = passedVehicleType;
		if(currentFPSPlayer != null){
			currentFPSPlayer.SetActive(passedVehicleType == VehicleTypes.SoldierController);
		}
		if(UpdateCameraSelectedEvent != null){
			UpdateCameraSelectedEvent();
		}
	}

	public void SetCameraBGColor(Color passedColor){
		Camera currentCamera = currentFPSCamera.GetComponent<Camera>();
		currentCamera.backgroundColor = passedColor;
		currentCamera.clearFlags = updateCameraClearFlags;
	}
}
