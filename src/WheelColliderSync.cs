using UnityEngine;

public class WheelColliderSync : MonoBehaviour {
	WheelCollider TyreWheelCollider;
	public GameObject TyreWheelColliderGameObject;
	// Use this for initialization
	public void Start () {

		TyreWheelCollider = TyreWheelColliderGameObject.GetComponent<WheelCollider>();

	}
	
	// Update is called once per frame
	public void Update () {
		// rpm / 60 gives revolutions per second; times 360 gives degrees per second, e.g. 60 rpm
		// turns 360 degrees in one second.
		transform.Rotate(TyreWheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0) ;
		// Places the mesh where the collider's wheel sits, following the suspension's compression.
		Vector3 wheelPosition;
		Quaternion wheelRotation;
		TyreWheelCollider.GetWorldPose(out wheelPosition, out wheelRotation);
		transform.position = wheelPosition;
				
	}
}
