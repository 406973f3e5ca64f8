/*
 * Toggles the truck's RCCCarControllerV2 between steering-wheel and arrow control, swapping the
 * switch button's sprite on each press.
 */
using UnityEngine;

public class TruckControlSwich : MonoBehaviour {
	private RCCCarControllerV2 mTruckController;
	public UnityEngine.UI.Image switchBTN;
	public Sprite steeringWheel;
	public Sprite arrowBTN;
	bool isSteering = true;
	// Use this for initialization
	void Start () {
		// Fetched from this same GameObject; changeController needs it set here first.
		mTruckController=transform.GetComponent<RCCCarControllerV2>();
	}
	
	public void changeController(){
		if(isSteering){
			mTruckController.steeringWheelControl=false;
			isSteering=false;
			switchBTN.sprite=steeringWheel;
			// Without this return, the next check would undo the switch in the same call.
			return;
		}
		if(!isSteering){
			mTruckController.steeringWheelControl=true;
			isSteering=true;
			switchBTN.sprite=arrowBTN;
			return;
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
