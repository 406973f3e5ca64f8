// Stand-in for the vehicle-physics asset's car controller (RCCCarControllerV2): it keeps the input
// state that the game sets (steering mode, gear, throttle) and moves nothing.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public bool steeringWheelControl = true;
	public bool reverseGear;
	public float gasInput;

	void ToggleGear () {
		reverseGear = !reverseGear;
	}

	void RaceDidPressed () {
		gasInput = 1;
	}

	void RaceDidUnPressed () {
		gasInput = 0;
	}
}
