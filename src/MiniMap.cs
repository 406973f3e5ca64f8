using UnityEngine;

/// <summary>
/// Sits on TruckGamePlay.MapController: keeps the map camera height metres above the vehicle that
/// fun hands it.
/// </summary>
public class MiniMap : MonoBehaviour {
	public GameObject MapCamera;
	public float height = 100;
	GameObject vehicle;

	public void fun (GameObject selectedVehicle) {
		vehicle = selectedVehicle;
	}

	public void LateUpdate () {
		if(vehicle)
			MapCamera.transform.position = vehicle.transform.position + Vector3.up * height;
	}
}
