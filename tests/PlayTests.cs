/*
 * Enters levels through Session.Play, which picks a level (or -1 for a free ride), presses Next to
 * reach a vehicle and loads Env0, then feeds enter, exit, hit and wait commands to simulate
 * driving. Checks cover spawning, cargo loss, passenger pick-up and drop-off, scoring and unlocks,
 * failure panels, controls, cameras and scenery helpers. PlayerPrefs start empty in each test, so
 * coin totals and lockFrom values are exactly what the levels wrote.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : Session
{
	static Transform Of(string name) => Find(name).transform;

	[Fact]
	public void LevelStartKeepsOnlyTheChosenLevelAndVehicle()
	{
		Play(1, 2);
		Assert.True(Gone("Level0") && Gone("Level2") && Gone("Cargos"));
		Assert.True(Shown("Auto2"));
		Assert.False(Shown("Auto0"));
		// The vehicle is placed on the pose of Level1's first child.
		Assert.Equal(Of("Level1").GetChild(0).position, Of("Auto2").position);
		Assert.Equal(Of("Level1").GetChild(0).rotation, Of("Auto2").rotation);
		Assert.Equal("Pick the passenger and drop to the destination", TextOf("ObjectiveText"));
		Assert.Equal(Of("Auto2"), Find("MainCamera").GetComponent<SmoothFollow>().target);
		// TimeObj has no text until the timer starts; after 2.1 seconds it reads 1:10.
		Assert.Null(TextOf("TimeObj"));
		Run("wait 2.1");
		Assert.Equal("1:10", TextOf("TimeObj"));
		// The map camera sits 100 units straight above the vehicle.
		Assert.Equal(Of("Auto2").position + Vector3.up * 100, Of("MapCamera").position);
		Assert.DoesNotContain("Error", output.ToString());
	}

	[Fact]
	public void LostCargoCountsDownToGameOver()
	{
		Play(2, 0);
		Assert.Equal("4 / 4", TextOf("TargetText"));
		Assert.True(Shown("Load2") && Shown("AssetIcon2"));
		Assert.False(Shown("Load0") || Shown("AssetIcon0"));
		// The second hit on Piece0 is not counted again: the total drops once, from 4 to 3.
		Run("hit Piece0 Terrain", "hit Piece0 Terrain");
		Assert.Equal("3 / 4", TextOf("TargetText"));
		// Water counts as a loss like Terrain; GameOver waits until all four pieces are gone.
		Run("hit Piece1 Water", "hit Piece2 Terrain");
		Assert.False(Shown("GameOver"));
		Run("hit Piece3 Terrain");
		Assert.Equal("0 / 4", TextOf("TargetText"));
		Assert.True(Shown("GameOver"));
	}

	[Fact]
	public void StayingInThePickStopBoardsThePassenger()
	{
		Play(0, 0);
		// Leaving the stop hides ParkingStop; staying one second shows it with StopBar at about a
		// quarter.
		Run("enter PickStop Auto0", "wait 1", "exit PickStop Auto0");
		Assert.False(Shown("ParkingStop"));
		Run("enter PickStop Auto0", "wait 1");
		Assert.True(Shown("ParkingStop"));
		Assert.InRange(Of("StopBar").localScale.x, 0.2f, 0.3f);
		// Input is set here so the end of boarding can be seen clearing it to 0.
		Find("Race").GetComponent<TouchControl>().input = 1;
		Run("wait 3.2");
		Assert.False(Shown("PickStop") || Shown("GameDriveControlls"));
		// By 4.2 seconds in, the vehicle is snapped to PickPosition and made kinematic with
		// controls hidden; 5 seconds later passenger is 1 and Destination shows, and 2 more
		// restore controls with Passenger0 seated.
		Assert.Equal(Of("PickPosition").position, Of("Auto0").position);
		Assert.True(Find("Auto0").GetComponent<Rigidbody>().isKinematic);
		Run("wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("passenger"));
		Assert.True(Shown("Destination"));
		Run("wait 2");
		Assert.True(Shown("GameDriveControlls") && Shown("Passenger0"));
		Assert.False(Shown("Passenger"));
		Assert.Equal(0, Find("Race").GetComponent<TouchControl>().input);
	}

	[Fact]
	public void DropOffCompletesTheLevel()
	{
		Play(0, 0);
		// Waiting 12 seconds completes boarding; after Destination is reached, GameComplete
		// appears between 4.5 and 7 seconds later.
		Run("enter PickStop Auto0", "wait 12", "enter Destination Auto0", "wait 4.5");
		Assert.False(Shown("GameComplete"));
		Run("wait 2.5");
		Assert.True(Shown("GameComplete"));
		Assert.True(Enumerable.Range(0, 3).All(i => Of("Stars").GetChild(i).gameObject.activeSelf));
		Assert.Equal("300", TextOf("EarnedCoins"));
		Assert.Equal(300, PlayerPrefs.GetInt("BusTotalCoins"));
		Assert.Equal(3, PlayerPrefs.GetInt("Star0"));
		// This rickshaw run earns 3 stars and 300 coins, and finishing level 0 raises lockFrom
		// from 0 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("lockFrom"));
		Assert.Contains("Ad shown: default", output.ToString());
	}

	[Theory]
	[InlineData(0, 3, 200)]
	[InlineData(1, 2, 150)]
	[InlineData(3, 1, 100)]
	public void CargoStarsAndCoinsFollowTheLoadKept(int lost, int stars, int coins)
	{
		// Cargo level 2 with vehicle 1; arrival uses the vehicle's name, Cargo1.
		Play(2, 1);
		for (int i = 0; i < lost; i++)
			Run("hit Piece" + i + " Terrain");
		Run("enter Destination Cargo1", "wait 7");
		Assert.Equal(stars, PlayerPrefs.GetInt("Star2"));
		// Coins are 50 per star plus 50: 3 stars give 200, 2 give 150, 1 gives 100, starting from
		// an empty total.
		Assert.Equal(coins, PlayerPrefs.GetInt("BusTotalCoins"));
		Assert.Equal(stars, Enumerable.Range(0, 3).Count(i => Of("Stars").GetChild(i).gameObject.activeSelf));
	}

	[Fact]
	public void OnlyTheHighestOpenLevelUnlocksTheNext()
	{
		PlayerPrefs.SetInt("lockFrom", 4);
		Play(0, 0);
		Run("GamePlay FinalGameComplete", "GamePlay HomeClick");
		// Completing level 0 below lockFrom 4 leaves it; completing level 4 raises it to 5;
		// Play(9, 0) lifts it to 9 and finishing the last level keeps it there.
		Assert.Equal(4, PlayerPrefs.GetInt("lockFrom"));
		Play(4, 0);
		Run("GamePlay FinalGameComplete", "GamePlay HomeClick");
		Assert.Equal(5, PlayerPrefs.GetInt("lockFrom"));
		Play(9, 0);
		Run("GamePlay FinalGameComplete");
		Assert.Equal(9, PlayerPrefs.GetInt("lockFrom"));
	}

	[Fact]
	public void WaterTimeAndFuelFailTheLevel()
	{
		Play(0, 0);
		Run("enter Water Auto0");
		Assert.False(Shown("GameOver"));
		Run("wait 1");
		Assert.True(Shown("GameOver"));
		// Water shows GameOver after a one-second delay and slows time almost to a stop.
		Assert.True(Time.timeScale < 0.001f);
		Run("GamePlay RestartClick", "wait 0.1", "GamePlay OutOfFuel");
		// Restart reloads the same level, and OutOfFuel replaces GameOver.
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedTask"));
		Assert.True(Shown("OutOfFuel"));
		Assert.False(Shown("GameOver"));
		Run("GamePlay RestartClick", "wait 61.5");
		Assert.False(Shown("TimesUp"));
		Run("wait 1");
		// After a restart the timer runs out between 61.5 and 62.5 seconds, showing TimesUp and
		// 0:00.
		Assert.True(Shown("TimesUp"));
		Assert.Equal("0:00", TextOf("TimeObj"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	public void FreeRideDrivesTheChosenVehicleAtAFreePosition(int bus)
	{
		Play(-1, bus);
		Assert.True(Shown("Auto" + bus));
		Assert.Contains(Engine.objects, o => o.name.StartsWith("FreePosition") && o.transform.position.Equals(Of("Auto" + bus).position));
		// Children 0 to 2 of the vehicle stay inactive in free ride.
		Assert.All(Enumerable.Range(0, 3), seat => Assert.False(Of("Auto" + bus).GetChild(seat).gameObject.activeSelf));
		Assert.False(Shown("Timer") || Shown("Parking") || Shown("HelpText") || Shown("MapController"));
		Assert.True(Gone("Cargos") && Gone("Level0"));
		Assert.Equal(Of("Auto" + bus), Find("MainCamera").GetComponent<SmoothFollow>().target);
	}

	[Fact]
	public void DriveControlsSwitchAndReachTheVehicle()
	{
		Play(0, 0);
		Run("GamePlay ControllSwitch");
		// ControllSwitch toggles between the arrow set with a steering icon and the steering set
		// with an arrow icon.
		Assert.True(Shown("Arrow") && Shown("SteeringIcon"));
		Assert.False(Shown("Steering") || Shown("ArrowIcon"));
		Run("GamePlay ControllSwitch");
		Assert.True(Shown("Steering") && Shown("ArrowIcon"));
		var car = Find("Auto0").GetComponent<RCCCarControllerV2>();
		Run("Auto0 changeController");
		Assert.False(car.steeringWheelControl);
		// changeController flips steeringWheelControl, and the switch button shows the sprite of
		// the other mode.
		Assert.Equal("SteeringWheel", Find("SwitchButton").GetComponent<Image>().sprite.name);
		Run("Auto0 changeController");
		Assert.True(car.steeringWheelControl);
		Assert.Equal("ArrowButtons", Find("SwitchButton").GetComponent<Image>().sprite.name);
		Run("GamePlay TgleGear", "GamePlay RacePressed");
		Assert.True(car.reverseGear);
		Assert.Equal(1, car.gasInput);
		Run("GamePlay RaceUnPressed");
		Assert.Equal(0, car.gasInput);
	}

	[Fact]
	public void PauseResumeNextAndHome()
	{
		Play(0, 0);
		Run("GamePlay PausedClick");
		Assert.True(Shown("Paused"));
		// Pause uses a 0.0001 time scale, not zero; Resume returns it to 1.
		Assert.Equal(0.0001f, Time.timeScale);
		Run("GamePlay ResumedClick");
		Assert.False(Shown("Paused"));
		Assert.Equal(1, Time.timeScale);
		Run("GamePlay ShowGameComplete", "wait 0.6", "GamePlay NextClick", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedTask"));
		Assert.True(Shown("Level1") && Gone("Level0"));
		Run("GamePlay HomeClick", "wait 0.1", "MainMenu PlayClick");
		Assert.Equal("300", TextOf("Coins"));
		// Back in the menu the earned 300 coins show and Task1 is unlocked.
		Assert.False(Find("Task1").transform.GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void NextStopsAtTheLastLevel()
	{
		Play(9, 0);
		Run("GamePlay NextClick", "wait 0.1");
		// Next on level 9 reloads level 9 instead of moving on.
		Assert.Equal(9, PlayerPrefs.GetInt("SelectedTask"));
		Assert.True(Shown("Level9"));
	}

	[Fact]
	public void HitsWidenTheDamageBarAndTheFirstLevelsScream()
	{
		Play(0, 0);
		Run("enter Auto0 Terrain");
		// One hit sets the damage bar scale to 0.51 and plays DamageSound for under a second.
		Assert.Equal(0.51f, Of("DamageBar").localScale.x, 0.0001f);
		Assert.True(Shown("DamageSound"));
		Assert.False(Shown("GirlScreamingSound") || Shown("MensLodSound"));
		Run("wait 1");
		Assert.False(Shown("DamageSound"));
		PlayerPrefs.SetInt("passenger", 1);
		Run("enter Auto0 Terrain");
		// With a passenger on level 0 the girl's scream plays, while level 3 below uses the men's
		// sound.
		Assert.True(Shown("GirlScreamingSound"));
		Assert.False(Shown("MensLodSound") || Shown("DamageScreen"));
		Of("DamageBar").localScale = new Vector3(0.995f, 1, 1);
		Run("enter Auto0 Terrain");
		// A hit on a bar already at 0.995 shows DamageScreen.
		Assert.True(Shown("DamageScreen"));
	}

	[Fact]
	public void OtherLevelsShout()
	{
		Play(3, 0);
		PlayerPrefs.SetInt("passenger", 1);
		Run("enter Auto0 Terrain");
		Assert.True(Shown("MensLodSound"));
		Assert.False(Shown("GirlScreamingSound"));
	}

	[Fact]
	public void CamerasFollowAndOrbit()
	{
		Play(1, 0);
		Run("wait 3");
		// The follow camera ends 10 units behind the vehicle along a heading turned 30 degrees
		// about y, at a height between 4.9 and 5.
		var behind = Of("Auto0").position - Quaternion.Euler(0, 30, 0) * Vector3.forward * 10;
		var follow = Of("MainCamera").position;
		Assert.Equal(behind.x, follow.x, 0.1f);
		Assert.Equal(behind.z, follow.z, 0.1f);
		Assert.InRange(follow.y, 4.9f, 5);
		Run("show Destination", "show DestinationCamera", "wait 0.5");
		var orbit = Of("DestinationCamera").position - Of("Destination").position;
		// The destination camera circles Destination at a horizontal radius near 5 and keeps
		// moving.
		Assert.InRange(System.MathF.Sqrt(orbit.x * orbit.x + orbit.z * orbit.z), 4.5f, 5.5f);
		Run("wait 0.5");
		Assert.NotEqual(orbit, Of("DestinationCamera").position - Of("Destination").position);
	}

	[Fact]
	public void SceneryHelpersTurnAndExpire()
	{
		Play(0, 0);
		var wheel = Engine.objects.First(o => o.activeInHierarchy && o.GetComponent<WheelColliderSync>()).transform;
		Find("WheelCollider").GetComponent<WheelCollider>().rpm = 60;
		float markerTurn = Of("MapMarker0").eulerAngles.y, wheelTurn = wheel.eulerAngles.x;
		Run("wait 1");
		// At rpm 60 the wheel turns 360 degrees about x per second, and MapMarker0 turns 90
		// degrees about y per second.
		Assert.Equal(markerTurn + 90, Of("MapMarker0").eulerAngles.y, 0.01f);
		Assert.Equal(wheelTurn + 360, wheel.eulerAngles.x, 0.01f);
		// The wheel sits 0.3 units below its collider along the collider's up axis.
		Assert.Equal(Of("WheelCollider").position - Of("WheelCollider").up * 0.3f, wheel.position);
		Run("wait 4", "BlackOut HideBO");
		Assert.False(Shown("BlackOut"));
		// Five seconds in, StartHint is destroyed but HintText survives as a detached child.
		Assert.True(Gone("StartHint") && Shown("HintText"));
		Play(0, 0);
		Find("StartHint").GetComponent<TimedObjectDestructor>().detachChildren = false;
		Run("wait 5");
		// With detachChildren false, HintText is destroyed along with StartHint.
		Assert.True(Gone("StartHint") && Gone("HintText"));
	}
}
