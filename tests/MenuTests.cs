/*
 * Drives the menu through Program.Start and the text commands that Session.Run forwards, then
 * checks panel visibility, UI text and saved PlayerPrefs keys. The Session constructor empties
 * PlayerPrefs, so keys set before Program.Start are the only progress the menu reads. Calling
 * Program.Start again inside a test rebuilds the scene but keeps the keys written so far.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Session
{
	[Fact]
	public void MenuOpensWithPanelsHiddenAndTheCoinTotal()
	{
		// Seeded before Start so the menu reads it while opening.
		PlayerPrefs.SetInt("BusTotalCoins", 450);
		Program.Start();
		Assert.Equal("450", TextOf("Coins"));
		Assert.True(Shown("MainMenu"));
		foreach (var panel in new[] { "Setting", "Loading", "BusSelection", "EnvSelection", "LevelSelection", "RickShawSelection", "CarGoSelection" })
			Assert.False(Shown(panel), panel);
	}

	[Fact]
	public void PlayShowsLevelLocksAndEarnedStars()
	{
		// With lockFrom 1, Task1 is open and Task2 is locked; Star0 = 2 records two stars for
		// level 0.
		PlayerPrefs.SetInt("lockFrom", 1);
		PlayerPrefs.SetInt("Star0", 2);
		Program.Start();
		Run("MainMenu PlayClick");
		Assert.True(Shown("LevelSelection"));
		// Child 1 of a Task entry is active only while that level is locked.
		Assert.False(Find("Task1").transform.GetChild(1).gameObject.activeSelf);
		Assert.True(Find("Task2").transform.GetChild(1).gameObject.activeSelf);
		Assert.False(Shown("Stars2"));
		var stars = Find("Stars0").transform;
		// Two saved stars colour the first two star images yellow and leave the third white.
		Assert.Equal(new[] { Color.yellow, Color.yellow, Color.white }, Enumerable.Range(0, 3).Select(i => stars.GetChild(i).GetComponent<Image>().color));
	}

	[Fact]
	public void ChoosingALevelOpensThePanelOfItsKind()
	{
		// lockFrom 9 opens both level 2 and level 9, so each panel kind can be reached.
		PlayerPrefs.SetInt("lockFrom", 9);
		Program.Start();
		Run("MainMenu PlayClick", "LevelSelection SelectLevelNum 2");
		Assert.True(Shown("CarGoSelection"));
		Assert.False(Shown("LevelSelection") || Shown("MainMenu") || Shown("RickShawSelection"));
		// Level 2 stores its index and RickShawOrCargo 2 for the cargo panel; level 9 below stores
		// 1 for the rickshaw panel.
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedTask"));
		Assert.Equal(2, PlayerPrefs.GetInt("RickShawOrCargo"));
		Program.Start();
		Run("MainMenu PlayClick", "LevelSelection SelectLevelNum 9");
		Assert.True(Shown("RickShawSelection"));
		Assert.Equal(1, PlayerPrefs.GetInt("RickShawOrCargo"));
	}

	[Fact]
	public void LockedLevelsCannotBeChosen()
	{
		PlayerPrefs.SetInt("lockFrom", 1);
		Program.Start();
		// With lockFrom 1, choosing level 2 does nothing: the panel stays and SelectedTask remains
		// -1, while level 1 goes through.
		Run("MainMenu PlayClick", "LevelSelection SelectLevelNum 2");
		Assert.True(Shown("LevelSelection"));
		Assert.Equal(-1, PlayerPrefs.GetInt("SelectedTask"));
		Run("LevelSelection SelectLevelNum 1");
		Assert.True(Shown("RickShawSelection"));
	}

	[Fact]
	public void NextAndPreviousChooseTheVehicle()
	{
		PlayerPrefs.SetInt("SelectedBus", 3);
		Program.Start();
		Run("MainMenu PlayClick", "LevelSelection SelectLevelNum 0");
		// Choosing a level resets the saved vehicle from 3 to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedBus"));
		Run("RickShawSelection PressNext");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedBus"));
		// The Animator gets the new index, and NextBtn stays hidden until TriggerForFinish runs.
		Assert.Equal(1, Find("RickShawSelection").GetComponent<Animator>().values["VehicleSelectedNo"]);
		Assert.False(Shown("NextBtn"));
		Run("RickShawSelection TriggerForFinish");
		Assert.True(Shown("NextBtn"));
		Run("RickShawSelection PressPrevious");
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedBus"));
		Assert.Equal(-1f, Find("RickShawSelection").GetComponent<Animator>().values["Back"]);
	}

	[Fact]
	public void VehicleIndexWrapsWithinTheFourVehicles()
	{
		PlayerPrefs.SetInt("lockFrom", 2);
		Program.Start();
		// Trace: the first Previous at 0 keeps 0, the second wraps to 3, then Next wraps 3 to 0
		// and then 1.
		Run("MainMenu PlayClick", "LevelSelection SelectLevelNum 2", "CarGoSelection PressPrevious");
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedBus"));
		Run("CarGoSelection PressPrevious");
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedBus"));
		Run("CarGoSelection PressNext");
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedBus"));
		Run("CarGoSelection PressNext");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedBus"));
	}

	[Fact]
	public void FreeRideGoesStraightToTheRickshaws()
	{
		Program.Start();
		Run("MainMenu FreeClick");
		// Free ride writes isfree 1 and skips level selection.
		Assert.Equal(1, PlayerPrefs.GetInt("isfree"));
		Assert.True(Shown("RickShawSelection") && Shown("BlackOut"));
		Assert.False(Shown("MainMenu"));
	}

	[Fact]
	public void AnOpenEnvironmentLoadsTheGameAfterTheSpinner()
	{
		Program.Start();
		// show and hide set panels directly; Close hides the environment panel and brings the
		// rickshaw panel back.
		Run("MainMenu PlayClick", "LevelSelection SelectLevelNum 0", "show EnvSelection", "hide RickShawSelection", "EnvSelection Close");
		Assert.False(Shown("EnvSelection"));
		Assert.True(Shown("RickShawSelection"));
		Run("show EnvSelection", "hide RickShawSelection", "EnvSelection SelectEnvNum 0", "EnvSelection SelectEnv Env0");
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedEnv"));
		Assert.True(Shown("LoadingSpin"));
		Assert.False(Shown("EnvSelection"));
		// An open environment hides its panel and starts the spinner toward a negative z angle;
		// GamePlay loads between 0.9 and 1.1 seconds later.
		Assert.True(Find("LoadingSpin").transform.eulerAngles.z < 0);
		Run("wait 0.9");
		Assert.True(Gone("GamePlay"));
		Run("wait 0.2");
		Assert.True(Shown("GamePlay"));
		Assert.DoesNotContain("Error", output.ToString());
	}

	[Fact]
	public void BuyingAnEnvironmentNeedsEnoughCoins()
	{
		PlayerPrefs.SetInt("BusTotalCoins", 400);
		Program.Start();
		var envLock = Find("Env1").transform.GetChild(0).gameObject;
		// With Env1 still locked, selecting it keeps the panel open and starts no loading.
		Run("show EnvSelection", "EnvSelection SelectEnv Env1");
		Assert.True(Shown("EnvSelection"));
		Assert.False(Shown("LoadingSpin"));
		// A 500 price exceeds the 400 coins, so nothing is spent; at 300 the total drops to 100,
		// LockEnv1 becomes 1 and the lock child hides, after which Env1 loads.
		Run("EnvSelection PurchaseEnv1 500");
		Assert.Equal(400, PlayerPrefs.GetInt("BusTotalCoins"));
		Assert.True(envLock.activeSelf);
		Run("EnvSelection PurchaseEnv1 300");
		Assert.Equal(100, PlayerPrefs.GetInt("BusTotalCoins"));
		Assert.Equal("100", TextOf("TotalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("LockEnv1"));
		Assert.False(envLock.activeSelf);
		Run("EnvSelection SelectEnv Env1");
		Assert.True(Shown("LoadingSpin"));
	}

	[Fact]
	public void SettingsOpen()
	{
		Program.Start();
		Run("MainMenu SettingClick");
		Assert.True(Shown("Setting") && Shown("BlackOut"));
	}

	[Fact]
	public void MoreAppsOpensTheStore()
	{
		Program.Start();
		Run("MainMenu MoreAppsClick");
		// The button is checked through the OpenURL line written to the console.
		Assert.Contains("OpenURL https://play.google.com/store/search?q=tortavik&c=apps", output.ToString());
	}

	[Fact]
	public void RewardedAdButtonRewardsAWatchedAd()
	{
		Program.Start();
		// A tap at (300, 300) misses the Show Ad button and one at (100, 100) triggers the reward
		// message.
		Assert.Contains("Show Ad", Engine.labels);
		Run("tap 300 300");
		Assert.DoesNotContain("Incentivize User", output.ToString());
		Run("tap 100 100");
		Assert.Contains("Incentivize User", output.ToString());
	}

	[Fact]
	public void LevelChoiceCloses()
	{
		Program.Start();
		// HideBO hides the overlay, and closing level selection shows it again with the main menu.
		Run("MainMenu PlayClick", "BlackOut HideBO");
		Assert.False(Shown("BlackOut"));
		Run("LevelSelection Close");
		Assert.False(Shown("LevelSelection"));
		Assert.True(Shown("BlackOut") && Shown("MainMenu"));
	}
}
