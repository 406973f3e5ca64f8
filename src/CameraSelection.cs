using UnityEngine;

/// <summary>
/// Sits on TruckGamePlay.cameraSelection: points the follow camera at the vehicle chosen for the level.
/// </summary>
public class CameraSelection : MonoBehaviour {
	public SmoothFollow FollowCamera;

	public void SelectedCamera (Transform vehicle) {
		FollowCamera.target = vehicle;
	}
}
