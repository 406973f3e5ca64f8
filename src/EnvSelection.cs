/*
 * Runs the environment-selection panel. On start it shows the stored coin total and shows or hides
 * the lock overlay on the first environment, based on its purchase flag. SelectEnvNum stores the
 * chosen index. SelectEnv continues only when that environment's lock overlay is hidden.
 * PurchaseEnv1 spends stored coins to unlock it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnvSelection : MonoBehaviour {

	public static string levelName;
	public GameObject busSelection;
	public GameObject LoadingSpin;
	public GameObject BlackOut;

	private int totalCoinsCount;
	public Text TotalCoins;

	public GameObject LockEnv1;
	void Start ()
	{
		PlayerPrefs.SetInt ("SelectedTask",-1);
		totalCoinsCount = PlayerPrefs.GetInt ("BusTotalCoins");
		TotalCoins.text = totalCoinsCount.ToString ();
		// GetInt returns 0 for a missing key, so the environment starts locked until PurchaseEnv1
		// stores 1; child 0 is the lock overlay.
		if (PlayerPrefs.GetInt ("LockEnv1") == 0) {
			LockEnv1.transform.GetChild (0).gameObject.SetActive (true);
		} else {
			LockEnv1.transform.GetChild (0).gameObject.SetActive (false);
		}
	
	}
	public void SelectEnvNum(int envNum)
	{
		PlayerPrefs.SetInt ("SelectedEnv", envNum);
	}
	public void SelectEnv(GameObject env)
	{
		// An active first child means the environment is still locked, so the click is ignored.
		if (env.transform.GetChild (0).gameObject.activeSelf) {
			return;
		}
		BlackOut.SetActive (true);
		LoadingSpin.SetActive (true);
		gameObject.SetActive (false);
		Debug.Log ("Selected Env " + PlayerPrefs.GetInt ("SelectedEnv"));

	}

	public void PurchaseEnv1(int price)
	{
		totalCoinsCount = PlayerPrefs.GetInt ("BusTotalCoins");
		// With 500 coins and a price of 300, the overlay hides and 200 is stored and shown; below
		// the price nothing changes.
		if (totalCoinsCount >= price) {
			BlackOut.SetActive (true);
			LockEnv1.transform.GetChild (0).gameObject.SetActive (false);
			PlayerPrefs.SetInt ("LockEnv1",1);
			int newTotalCoins = totalCoinsCount - price;
			PlayerPrefs.SetInt ("BusTotalCoins", newTotalCoins);
			TotalCoins.text = newTotalCoins.ToString ();

		}

	}
	public void Close()
	{
		BlackOut.SetActive (true);
		gameObject.SetActive (false);
		busSelection.SetActive (true);
	}
}
