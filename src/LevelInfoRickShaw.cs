using UnityEngine;

/// <summary>
/// One level's setup: TampoIndex 0 drives a rickshaw and any other value a cargo vehicle; LTime is
/// the level time in seconds.
/// </summary>
[System.Serializable]
public class LevelInfoRickShaw {
	public int TampoIndex;
	public int selectedPassengerIndex;
	public int selectedAssetsIndex;
	public GameObject RickShawPosition;
	public string LHelpText;
	public int LTime;
}
