// The scene files' part: builds "ZMainMenu" and "TruckGamePlay" as the game's scenes lay them out,
// with every field that the scripts read set. Art and sound are not made: objects stand in for them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
	/// <summary>Level kinds, as TaskSelection's table gives them.</summary>
	static readonly bool[] isCargoLevel = { false, false, true, false, true, true, false, true, true, false };

	/// <summary>
	/// With no parent the object sits at the root. Passing active false builds it hidden, so its
	/// scripts get no Awake or Start until it is shown.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject(name);
		made.transform.SetParent(parent?.transform);
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Only world position and yaw are set. Under the stub Transform a child placed this way does
	/// not follow its parent, so each object gets its own full coordinates.
	/// </summary>
	static GameObject Place(GameObject made, float x, float y, float z, float yaw = 0)
	{
		made.transform.position = new Vector3(x, y, z);
		made.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return made;
	}

	static Text MakeText(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

	/// <summary>
	/// The Animator is there only so "look" can print the parameters the selection scripts set.
	/// CameAnimScript gets a NextBtn child.
	/// </summary>
	static GameObject VehiclePanel(string name)
	{
		var panel = Make(name);
		panel.AddComponent<Animator>();
		panel.AddComponent<CameAnimScript>().NextBtn = Make("NextBtn", panel);
		return panel;
	}

	static void BuildMainMenu()
	{
		var blackOut = Make("BlackOut");
		// This one BlackOut object is later handed to EnvSelection, MainMenu and TaskSelection.
		blackOut.AddComponent<BlackOutHandler>();
		Make("AdInitializer").AddComponent<AdInitializer>();
		Make("AdButton").AddComponent<UnityAdsRewardedButton>();

		var env = Make("EnvSelection");
		var envSelection = env.AddComponent<EnvSelection>();
		envSelection.TotalCoins = MakeText("TotalCoins", env);
		// Env0's Lock is built hidden and Env1's Lock shown. The assignment inside the call stores
		// the Env1 object itself in LockEnv1, not its Lock child.
		Make("Lock", Make("Env0", env), false);
		Make("Lock", envSelection.LockEnv1 = Make("Env1", env));
		envSelection.BlackOut = blackOut;

		var menuObject = Make("MainMenu");
		var menu = menuObject.AddComponent<MainMenu>();
		menu.SettingController = Make("Setting", menuObject);
		menu.Loading = Make("Loading", menuObject);
		menu.BusSelection = Make("BusSelection", menuObject);
		menu.TotalCoins = MakeText("Coins", menuObject);
		menu.blackOut = blackOut;
		menu.EnvSelection = env;

		var levels = Make("LevelSelection");
		var tasks = levels.AddComponent<TaskSelection>();
		// Ten tasks and ten star rows line up with the ten entries of isCargoLevel and the ten
		// levels of BuildGamePlay.
		tasks.Tasks = new GameObject[10];
		tasks.LevelStars = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			tasks.Tasks[i] = Make("Task" + i, levels);
			// The label is one more than the index: Task0 shows "1" and Task9 shows "10".
			MakeText("Number", tasks.Tasks[i]).text = (i + 1).ToString();
			Make("Lock", tasks.Tasks[i]);
			tasks.LevelStars[i] = Make("Stars" + i, levels);
			for (int star = 0; star < 3; star++)
				Make("Star" + star, tasks.LevelStars[i]).AddComponent<Image>();
		}
		tasks.MainMenu = menuObject;
		tasks.BlackOut = blackOut;
		tasks.EnvSelection = env;

		var rickShaw = VehiclePanel("RickShawSelection");
		var cargo = VehiclePanel("CarGoSelection");
		// The spinner starts hidden, so its script first runs in the frame after something shows
		// it.
		var spin = Make("LoadingSpin", null, false);
		spin.AddComponent<LoadingSpin>().rotationDirection = new Vector3(0, 0, -180);

		// A chained assignment: the one rickshaw panel is shared by EnvSelection, MainMenu and
		// TaskSelection, and the next lines share the cargo panel and spinner the same way.
		envSelection.busSelection = menu.RickShawSelection = tasks.RickShawSelection = rickShaw;
		menu.CarGoSelection = tasks.CarGoSelection = cargo;
		envSelection.LoadingSpin = tasks.LoadingSpin = spin;
		menu.LevelSelection = levels;
	}

	static void BuildGamePlay()
	{
		var root = Make("GamePlay");
		var game = root.AddComponent<TruckGamePlay>();
		Make("AdInitializer").AddComponent<AdInitializer>();
		game.aListener = root.AddComponent<AudioListener>();
		game.BlackOut = Make("BlackOut", root);
		game.BlackOut.AddComponent<BlackOutHandler>();
		var sound = Make("Sound", root);
		game.GameSounds = sound.AddComponent<SoundController>();
		game.GameSounds.ButtonAudioSource = sound.AddComponent<AudioSource>();
		game.loading = Make("Loading", root);
		var terrain = Make("Terrain", root);
		// Both the tag and the Collider are needed for "enter", "exit" or "hit" to use Terrain as
		// the other object, since Program refuses an object without a Collider for enter and exit.
		terrain.tag = "terrain";
		terrain.AddComponent<Collider>();

		game.GameCompleteController = Make("GameComplete", root);
		game.EarnedCoinText = MakeText("EarnedCoins", game.GameCompleteController);
		game.gameCompleteStars = Make("Stars", game.GameCompleteController);
		for (int star = 0; star < 3; star++)
			Make("Star" + star, game.gameCompleteStars);
		game.GameOverController = Make("GameOver", root);
		game.PausedController = Make("Paused", root);
		game.OutOfFuelController = Make("OutOfFuel", root);
		game.TimesUpController = Make("TimesUp", root);
		// DamageScreen is built hidden. DamageBar starts at half its x scale, which "look" does
		// not print.
		var damageScreen = Make("DamageScreen", root, false);
		var damageBar = Make("DamageBar", root);
		damageBar.transform.localScale = new Vector3(0.5f, 1, 1);
		var sounds = Make("Sounds", root);
		var damageSound = Make("DamageSound", sounds);
		var menLoudSound = Make("MensLodSound", sounds);
		var girlScreamingSound = Make("GirlScreamingSound", sounds);

		game.HelpTextController = Make("HelpText", root);
		game.HelpTextController.AddComponent<Animation>();
		game.ObjectiveText = MakeText("ObjectiveText", game.HelpTextController);
		game.targetController = Make("Target", root);
		game.TargetText = MakeText("TargetText", game.targetController);
		// Three icons cover selectedAssetsIndex, which is i % 3 and so 0 to 2.
		game.assetsIcon = new GameObject[3];
		for (int i = 0; i < 3; i++)
			game.assetsIcon[i] = Make("AssetIcon" + i, game.targetController);
		game.fLevelTCollider = Make("FirstLevelCollider", root);
		game.timerControler = Make("Timer", root);
		game.TimeObj = Make("TimeObj", game.timerControler);
		// The timer and the Text it writes sit on the same TimeObj, and the timer calls back into
		// this TruckGamePlay.
		var timer = game.TimeObj.AddComponent<LevelTimer>();
		timer.TimeText = game.TimeObj.AddComponent<Text>();
		timer.gController = game;
		game.pakingController = Make("Parking", root);
		var parkingStop = Make("ParkingStop", game.pakingController);
		var stopBar = Make("StopBar", parkingStop);

		game.Arrow = Make("Arrow", root);
		game.Steering = Make("Steering", root);
		game.ArrowIcon = Make("ArrowIcon", root);
		game.SteeringIcon = Make("SteeringIcon", root);
		var switchButton = Make("SwitchButton", root).AddComponent<Image>();
		// These two sprites belong to no object. All eight vehicles' TruckControlSwich share them
		// and the one SwitchButton image.
		Sprite steeringWheel = new Sprite { name = "SteeringWheel" }, arrowButtons = new Sprite { name = "ArrowButtons" };
		game.GameDriveControlls = Make("GameDriveControlls", root);
		foreach (var control in new[] { "Race", "Brake", "Wheel" })
			Make(control, game.GameDriveControlls).AddComponent<TouchControl>();

		game.cameraSelection = Make("cameraSelection", root);
		var mainCamera = Make("MainCamera", game.cameraSelection);
		// SmoothFollow sits on MainCamera, and CameraSelection on its parent holds it. The same
		// MainCamera object is later handed to every Destination and pick-up stop.
		game.cameraSelection.AddComponent<CameraSelection>().FollowCamera = mainCamera.AddComponent<SmoothFollow>();
		game.MapController = Make("MapController", root);
		game.MapController.AddComponent<MiniMap>().MapCamera = Make("MapCamera", game.MapController);
		game.FreePositions = new GameObject[10];
		for (int i = 0; i < 10; i++)
			game.FreePositions[i] = Place(Make("FreePosition" + i, root), i * 20, 0, -300, i * 36);
		var hint = Make("StartHint", root);
		Make("HintText", hint);
		var destructor = hint.AddComponent<TimedObjectDestructor>();
		destructor.timeOut = 5;
		destructor.detachChildren = true;

		var autos = Make("Autos", root);
		var cargos = Make("Cargos", root);
		// Index 0 holds the autos and index 1 the cargo vehicles, matching the TampoIndex values 0
		// and 1 given below.
		game.RickShaws = new[] { autos, cargos };
		game.AutoArray = new GameObject[4];
		game.CarGoArray = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			game.AutoArray[i] = Make("Auto" + i, autos);
			// Three passengers per auto cover selectedPassengerIndex, which is i % 3.
			for (int seat = 0; seat < 3; seat++)
				Make("Passenger" + seat, game.AutoArray[i]);
			game.CarGoArray[i] = Make("Cargo" + i, cargos);
			var loads = Make("Load", game.CarGoArray[i]);
			// Each cargo vehicle gets three loads of four pieces, so the scene has 4 × 12 = 48
			// AssetCollistionHandler pieces, all reporting to this game.
			for (int load = 0; load < 3; load++)
			{
				var pieces = Make("Load" + load, loads);
				for (int piece = 0; piece < 4; piece++)
					Make("Piece" + piece, pieces).AddComponent<AssetCollistionHandler>().tGamePlay = game;
			}
			foreach (var vehicle in new[] { game.AutoArray[i], game.CarGoArray[i] })
			{
				// Every auto and cargo vehicle is tagged "Player" and carries the same set of
				// scripts, so either kind can be sent the same commands.
				vehicle.tag = "Player";
				vehicle.AddComponent<Rigidbody>();
				vehicle.AddComponent<Collider>();
				vehicle.AddComponent<RCCCarControllerV2>();
				var controlSwitch = vehicle.AddComponent<TruckControlSwich>();
				controlSwitch.switchBTN = switchButton;
				controlSwitch.steeringWheel = steeringWheel;
				controlSwitch.arrowBTN = arrowButtons;
				var damage = vehicle.AddComponent<DamageHandleScript>();
				damage.DamageImage = damageBar;
				damage.DamageScreen = damageScreen;
				damage.DamageSound = damageSound;
				damage.MensLodSound = menLoudSound;
				damage.GirlScreamingSound = girlScreamingSound;
				// With suspensionDistance 0.3, the stub's GetWorldPose puts the wheel 0.3 below
				// the collider's object. Only the first Wheel is synced to it; the second has no
				// script.
				var wheelCollider = Make("WheelCollider", vehicle);
				wheelCollider.AddComponent<WheelCollider>().suspensionDistance = 0.3f;
				Make("Wheel", vehicle).AddComponent<WheelColliderSync>().TyreWheelColliderGameObject = wheelCollider;
				Make("Wheel", vehicle);
			}
		}

		game.TLevels = new GameObject[10];
		game.Levels = new LevelInfoRickShaw[10];
		for (int i = 0; i < 10; i++)
		{
			var level = game.TLevels[i] = Make("Level" + i, root);
			// Level i's vehicle kind comes from isCargoLevel, with indices i % 3 and time 60 + 10i
			// seconds. For example, level 4 is cargo: TampoIndex 1, both indices 1, and LTime 100.
			game.Levels[i] = new LevelInfoRickShaw {
				TampoIndex = isCargoLevel[i] ? 1 : 0,
				selectedPassengerIndex = i % 3,
				selectedAssetsIndex = i % 3,
				RickShawPosition = Place(Make("StartPoint", level), i * 100, 0, 0, i * 30),
				LHelpText = isCargoLevel[i] ? "Deliver the load to the destination" : "Pick the passenger and drop to the destination",
				LTime = 60 + 10 * i,
			};
			// Each level lies on x = 100i. Along z, the start is at 0, the pick stop at 50, the
			// water at 100 (5 below) and the destination at 200. The destination camera sits 10
			// short of the destination and 3 up.
			var destinationObject = Place(Make("Destination", level), i * 100, 0, 200);
			destinationObject.AddComponent<Collider>();
			var destination = destinationObject.AddComponent<Destination>();
			Make("Marker", destinationObject);
			destination.DestinationCamera = Place(Make("DestinationCamera", destinationObject), i * 100, 3, 190);
			destination.DestinationCamera.AddComponent<CarCamAround>().target = destinationObject.transform;
			destination.stopImageObj = stopBar;
			destination.parkingStop = parkingStop;
			destination.gController = game;
			destination.MainCamera = mainCamera;
			destination.DriveControlls = game.GameDriveControlls;
			destination.HelpMenu = game.HelpTextController;
			var water = Place(Make("Water", level), i * 100, -5, 100);
			water.tag = "water";
			water.AddComponent<Collider>();
			water.AddComponent<waterCollision>().tGamePlay = game;
			// Cargo levels stop here, so their Destination keeps DropPassenger null and they have
			// no PickStop or Passenger.
			if (isCargoLevel[i])
				continue;

			destination.DropPassenger = Make("DropPassenger", destinationObject);
			var pickStop = Place(Make("PickStop", level), i * 100, 0, 50);
			pickStop.AddComponent<Collider>();
			var pick = pickStop.AddComponent<PickPassengerHandler>();
			pick.stopImageObj = stopBar;
			pick.parkingStop = parkingStop;
			pick.HelpMenu = game.HelpTextController;
			pick.MainCamera = mainCamera;
			pick.PickCamera = Make("PickCamera", level);
			// The pick position is 5 to the side of the stop in x, turned 90 degrees.
			pick.RickShawPickPosition = Place(Make("PickPosition", level), i * 100 + 5, 0, 50, 90);
			pick.gController = game;
			pick.Destination = destinationObject;
			pick.MarkerArr = Make("MapMarkers", level);
			for (int marker = 0; marker < 2; marker++)
				Make("MapMarker" + marker, pick.MarkerArr).AddComponent<Rotate>().speed = new Vector3(0, 90, 0);
			pick.Passenger = Make("Passenger", level);
			// The Animator lets "look" show whatever parameters the pick-up script sets on the
			// passenger.
			pick.Passenger.AddComponent<Animator>();
		}
	}
}
