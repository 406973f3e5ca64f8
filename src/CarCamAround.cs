using UnityEngine;

/// <summary>
/// Orbits the target at fixed distance, turning 30 degrees per second from a start of -45.
/// </summary>
public class CarCamAround : MonoBehaviour {
	
	public Transform target;
	private float distance = 5;
	private float heightDamping = 2.0f;
	private float rotationDamping = 3.0f;
	private Vector3 lastPos = Vector3.zero;
	private Vector3 currentVelocity = Vector3.zero;
	
	private float wantedRotationAngle;
	public float rot;
	public void  LateUpdate (){
		// Early out if we don't have a target
		if (!target) return;
		
		
		// Computed but not used to place the camera.
		Vector3 dir = (target.position - lastPos) / Time.deltaTime;
		dir.y = 0;
		lastPos = target.position;
		
		rot += Time.deltaTime;
		
		wantedRotationAngle = -45 - rot * 30;
		
		// Calculate the current rotation angles
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Angle is set directly with no damping; only position smoothing below softens motion.
		currentRotationAngle = wantedRotationAngle ;
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		Vector3 desiredPosition = target.position;
		desiredPosition -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		desiredPosition.y = currentHeight;
		
		// Time.deltaTime * 10 above 1 would overshoot, below 10 fps the lerp snaps straight to the
		// goal.
		transform.position = Vector3.Lerp(transform.position, desiredPosition,  Time.deltaTime * 10);
		
		// Always look at the target
		transform.LookAt (target.position);
	}
}
