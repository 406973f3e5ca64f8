/*
 * Handles the passenger pickup stop with the same hold-to-fill bar. A full bar snaps the selected
 * vehicle to a pickup pose, freezes its rigidbody, hides the drive controls and swaps to the
 * pickup camera. Two seconds later ReachDestination seats the passenger and clears active map
 * markers. Three seconds after that this stop is hidden and the destination shown, and five
 * seconds after it Reset restores camera, physics and drive controls.
 */
using UnityEngine;

public class PickPassengerHandler : MonoBehaviour {

	public GameObject stopImageObj;
	public GameObject parkingStop;
	bool isVehicleStop;
	float parkingScale;
	public GameObject HelpMenu;
	public GameObject MainCamera; 
	public GameObject PickCamera; 
	public GameObject RickShawPickPosition;
	public TruckGamePlay gController;
	public GameObject Destination;
	public GameObject MarkerArr;
	public GameObject Passenger;
	Animator PAnimator;
	public void Start () {

		Destination.SetActive(false);
		PickCamera.SetActive(false);
		parkingStop.SetActive(false);
		PAnimator = Passenger.GetComponent<Animator>();
	
		stopImageObj.transform.localScale = new Vector3(parkingScale,1,1);
		
	}
	
	public void WaitForStop()
	{
		// Each 0.04 s tick adds 0.01, so the bar is full after about 100 ticks, roughly four
		// seconds.
		parkingScale += 0.01f;//With this much speed 
		if(parkingScale >= 1)
		{
			parkingScale = 0;
			parkingStop.SetActive(false);
			isVehicleStop = false;
			CancelInvoke("WaitForStop");
			PickCamera.SetActive(true);
			MainCamera.SetActive(false);

			// Disabling this object stops further trigger callbacks; Invokes on this component still
			// run while it is inactive.
			gameObject.SetActive(false);
			gController.GameDriveControlls.SetActive(false);

			gController.BlackOut.SetActive(true);
			gController.SelectedRickShaw.transform.position = RickShawPickPosition.transform.position;
			gController.SelectedRickShaw.transform.rotation = RickShawPickPosition.transform.rotation;

			// Kinematic with gravity off keeps the vehicle pinned at the pickup pose while the
			// passenger boards.
			gController.SelectedRickShaw.GetComponent<Rigidbody>().isKinematic = true;
			gController.SelectedRickShaw.GetComponent<Rigidbody>().useGravity = false;

			gController.ObjectiveText.text = "Drop to the Destination ";
			HelpMenu.GetComponent<Animation>().Play("DialogAnimShow");
			Invoke("ReachDestination",2);


		}
		
		if(isVehicleStop)
		{
			parkingStop.SetActive(true);
			stopImageObj.transform.localScale = new Vector3(parkingScale,1,1);
		}
		
	}
	
	
	public void OnTriggerEnter(Collider other)
	{ 


		Debug.Log("name "+other.name);
		if(other.CompareTag("Player"))
		{
			parkingScale = 0;
			isVehicleStop = true;
			InvokeRepeating("WaitForStop",0.04f,0.04f);
		}
		
	}
	
	public void OnTriggerExit(Collider other)
	{
		
		if(other.CompareTag("Player"))
		{
			parkingStop.SetActive(false);
			isVehicleStop = false;
			parkingScale = 0;
			CancelInvoke("WaitForStop");
			
		}
		
	}

	public void ReachDestination()
	{
		PAnimator.SetBool("isPassengerSit",true);
		Debug.Log("passenger is selected");
		// Marks the passenger as aboard; TruckGamePlay.Start and FinalGameComplete set this key
		// back to 0.
		PlayerPrefs.SetInt("passenger",1);
		Invoke("Reset",5);
		// Only active markers are destroyed; Destroy takes effect at the end of the frame, so the
		// child count does not shrink during the loop.
		for(int i=0; i<MarkerArr.transform.childCount ; i++)
		{
			if(MarkerArr.transform.GetChild(i) && MarkerArr.transform.GetChild(i).gameObject.activeSelf)
			{
				GameObject.Destroy(MarkerArr.transform.GetChild(i).gameObject);
			}
		}
		Invoke("ResetMapPoint",3);

	}


	public void ResetMapPoint()
	{
		gameObject.SetActive(false);
		Destination.SetActive(true);
	}
	/// <summary>
	/// Undoes the pickup freeze: the seated passenger model is hidden and the vehicle's own
	/// passenger object shown, and the main camera, gravity and drive controls return.
	/// </summary>
	public void Reset()
	{

		Passenger.SetActive(false);
		gController.AutoPassenger.SetActive(true);
		PickCamera.SetActive(false);
		MainCamera.SetActive(true);
		gController.SelectedRickShaw.GetComponent<Rigidbody>().isKinematic = false;
		gController.SelectedRickShaw.GetComponent<Rigidbody>().useGravity = true;
		Invoke("ResetHelp",3);
		gController.BlackOut.SetActive(true);
		Transform driveControlls = gController.GameDriveControlls.transform;
		driveControlls.gameObject.SetActive(true);
		// Sent to the first three children of the drive controls only; any further children are
		// left as they are.
		driveControlls.GetChild(0).gameObject.SendMessage("ResetControlls");
		driveControlls.GetChild(1).gameObject.SendMessage("ResetControlls");
		driveControlls.GetChild(2).gameObject.SendMessage("ResetControlls");
	}

	public void ResetHelp()
	{
		HelpMenu.GetComponent<Animation>().Play("DialogAnimHide");
	}
}
