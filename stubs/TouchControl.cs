// Stand-in for the on-screen drive controls (the pedals and the steering wheel of the touch-control
// asset): each keeps one input value, which ResetControlls returns to rest.
using UnityEngine;

public class TouchControl : MonoBehaviour {
	public float input;

	void ResetControlls () {
		input = 0;
	}
}
