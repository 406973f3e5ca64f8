/*
 * Runs the drop-off stop. While the player vehicle stays inside the trigger, a progress bar fills
 * by 0.01 every 0.04 s, and leaving the trigger resets it. A full bar switches to the destination
 * camera, shows the completion text and dialog, and swaps the passenger objects. Two seconds later
 * it asks the gameplay controller to show the level-complete screen.
 */
using UnityEngine;

public class Destination : MonoBehaviour {
	public GameObject stopImageObj;
	public GameObject parkingStop;
	public TruckGamePlay gController;
	
	bool isVehicleStop;
	float parkingScale;
	
	public GameObject DestinationCamera; 	
	public GameObject MainCamera;
	public GameObject DriveControlls;
	public GameObject HelpMenu;
	public GameObject DropPassenger;
	public void Start () {

		parkingStop.SetActive(false);
		if(DropPassenger)
		DropPassenger.SetActive(false);
		if(stopImageObj)
		stopImageObj.transform.localScale = new Vector3(parkingScale,1,1);
		DestinationCamera.SetActive(false);
	}
	
	
	public void OnTriggerEnter(Collider other)
	{ 
		if(other.CompareTag("Player"))
		{
			Debug.Log ("here");
			parkingScale = 0;
			isVehicleStop = true;
			// Restarting from zero on each entry means the stop must be held without leaving;
			// OnTriggerExit cancels this repeat.
			InvokeRepeating("WaitForStop",0.04f,0.04f);
		}
	}
	
	public void WaitForStop()
	{
		// A hundred ticks of 0.04 s fill the bar, so the vehicle must stay inside for about four
		// seconds.
		parkingScale += 0.01f;//With this much speed 
		if(parkingScale >= 1 )
		{
			parkingScale = 0;
			parkingStop.SetActive(false);
			isVehicleStop = false;
			CancelInvoke("WaitForStop");
			DestinationCamera.SetActive(true);
			MainCamera.SetActive(false);
			transform.GetChild(0).gameObject.SetActive(false);
			
			gController.BlackOut.SetActive(true);


			gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
			HelpMenu.GetComponent<Animation>().Play("DialogAnimShow");
			Invoke("ReachDestination",2);
			if(DropPassenger)
			DropPassenger.SetActive(true);
			if(gController.AutoPassenger)
			gController.AutoPassenger.SetActive(false);
		}
		
		// After completion isVehicleStop is false, so the stop indicator stays hidden instead of
		// being shown again at scale 0.
		if(isVehicleStop)
		{
			parkingStop.SetActive(true);
			stopImageObj.transform.localScale = new Vector3(parkingScale,1,1);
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
		gController.ShowGameComplete();
	}

}
