/*
 * Drives the main menu. On start it hides every sub-panel and shows the stored coin total. Each
 * click handler sets a mode flag where needed, then opens the matching panel together with the
 * black-out overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public GameObject BusSelection;
	public GameObject EnvSelection;
	public GameObject LevelSelection;

	public GameObject blackOut;

	public GameObject Loading;

	public Text TotalCoins;

	public GameObject SettingController;
	public GameObject RickShawSelection;
	public GameObject CarGoSelection;
	void Start () {
		RickShawSelection.gameObject.SetActive (false);
		CarGoSelection.gameObject.SetActive (false);
		SettingController.SetActive (false);
		BusSelection.SetActive (false);
		EnvSelection.SetActive (false);
		LevelSelection.SetActive (false);
		Loading.SetActive (false);

		// A missing key reads as 0, so a new player sees 0 coins.
		TotalCoins.text = PlayerPrefs.GetInt ("BusTotalCoins").ToString ();
	}

	public void FreeClick()
	{
		// Free mode skips level selection and hides the main menu, going straight to rickshaw
		// selection.
		PlayerPrefs.SetInt ("isfree",1);
		RickShawSelection.SetActive (true);
		gameObject.SetActive (false);
		blackOut.SetActive (true);
	}
	public void PlayClick()
	{
		// Play mode opens level selection but leaves the main menu active; TaskSelection hides the
		// main menu later.
		PlayerPrefs.SetInt ("isfree",0);
		LevelSelection.gameObject.SetActive (true);
		blackOut.SetActive (true);
	}
	public void SettingClick()
	{
		SettingController.SetActive (true);
		blackOut.SetActive (true);
	}
	public void MoreAppsClick()
	{
		Application.OpenURL ("https://play.google.com/store/search?q=tortavik&c=apps");
	}
	public void RateUS()
	{
	}

	
}
