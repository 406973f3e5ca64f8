/*
 * Runs the level-selection panel. On start it locks every task whose index is above the stored
 * lockFrom value and colours the earned stars of the unlocked ones. Each of ten levels maps to a
 * rickshaw or cargo vehicle. Picking an unlocked level stores SelectedTask and RickShawOrCargo (1
 * or 2), then swaps this panel for the matching vehicle panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class TaskSelection : MonoBehaviour {
	public GameObject MainMenu;
	public static int BIKEIndex = 0;
	public GameObject BlackOut;
	public GameObject EnvSelection;

	public Text TotalCoins;
	private int totalCoinsCount;
	public GameObject[] Tasks;
	private int lockFrom;
	public GameObject LoadingSpin;
	public GameObject[] LevelStars;

	private string[] RickshawOrCargoSelection;
	public GameObject RickShawSelection;
	public GameObject CarGoSelection;
    // Use this for initialization
    void Start () {
		EnvSelection.SetActive (false);
		InitLockLevels ();

		// Entry i gives the vehicle for level i, covering levels 0 to 9.
		RickshawOrCargoSelection = new string[10];
		RickshawOrCargoSelection [0] = "RickShaw";
		RickshawOrCargoSelection [1] = "RickShaw";

		RickshawOrCargoSelection [2] = "Cargo";
		RickshawOrCargoSelection [3] = "RickShaw";
		RickshawOrCargoSelection [4] = "Cargo";

		RickshawOrCargoSelection [5] = "Cargo";
		RickshawOrCargoSelection [6] = "RickShaw";
		RickshawOrCargoSelection [7] = "Cargo";
		RickshawOrCargoSelection [8] = "Cargo";
		RickshawOrCargoSelection [9] = "RickShaw";





	}
	void InitLockLevels()
	{
		for (int i = 0;i < Tasks.Length;i++) {
			lockFrom = PlayerPrefs.GetInt ("lockFrom");
			Debug.Log ("lockfrom in initLockLevel" + lockFrom);
			// With lockFrom 2, tasks 0 to 2 are unlocked and later ones show their lock child; a
			// missing key leaves only task 0 open.
			if (i > lockFrom) {
				Tasks [i].transform.GetChild (1).gameObject.SetActive (true);
				LevelStars [i].SetActive (false);
			} else {
				Tasks [i].transform.GetChild (1).gameObject.SetActive (false);
				LevelStars [i].SetActive (true);
				StarAssignment (i);
			}
		}
	}
	public void StarAssignment(int LNo)
	{
		string starkey = "Star" + LNo;
		int starNum = PlayerPrefs.GetInt (starkey);
		Debug.Log ("starNum " + starNum);
		// Key "Star3" holding 2 colours the first two star images of row 3 yellow; the rest keep
		// their original colour.
		for (int i = 0;i < starNum;i++) {
			Debug.Log ("Tasks[LNo] " + Tasks [LNo].name);
			LevelStars [LNo].transform.GetChild (i).gameObject.GetComponent<Image> ().color = Color.yellow;
		}
	}
	public void SelectLevelNum(int LNum)
	{
		// Applies the same lock rule as InitLockLevels, so clicks on locked levels do nothing.
		if (LNum > PlayerPrefs.GetInt ("lockFrom")) {
			return;
		}
		PlayerPrefs.SetInt ("SelectedTask", LNum);
		ShowRickShawOrCargo (LNum);
	}
	public void SelectBus(GameObject bus)
	{
		
	}
	void ShowRickShawOrCargo(int LevelIndex)
	{
		if (RickshawOrCargoSelection [LevelIndex] == "RickShaw") {
			PlayerPrefs.SetInt ("RickShawOrCargo",1);
			MainMenu.gameObject.SetActive (false);

			RickShawSelection.gameObject.SetActive (true);
			gameObject.SetActive (false);
			BlackOut.gameObject.SetActive (false);
		} else {
			PlayerPrefs.SetInt ("RickShawOrCargo",2);
			Debug.Log ("for Carego");
			CarGoSelection.gameObject.SetActive (true);
			gameObject.SetActive (false);
			BlackOut.gameObject.SetActive (false);
			MainMenu.gameObject.SetActive (false);
		}
	}

	public void Close()
	{
		BlackOut.SetActive (true);
		gameObject.SetActive (false);
	}
}
