// Scene "main", built in code as Unity's inspector would have wired it, from the real classes of src/.
// The values are the start's own choice for a small car.
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
	//タイヤの名前(前2つ、後ろ2つ)
	private static readonly string[] WHEEL_NAMES = { "FrontLeft", "FrontRight", "RearLeft", "RearRight" };

	/// <summary>
	/// Run by Engine.Load after it empties the scene. Each GameObject joins the scene when it is
	/// constructed, so the order below is the order in which Engine.Frame calls the scripts. It
	/// also decides which object Find or FindGameObjectWithTag returns first.
	/// </summary>
	public static void build()
	{
		//操作UI(車より先に動くので、押したフレームで車に届く)
		GameObject controller = new GameObject("CarController");
		controller.AddComponent<CarController>();
		// The names Accel, Brake, Left and Right are the keys Player's press and release commands
		// use to find these objects. Each script holds the CarController object, not its
		// component.
		new GameObject("Accel").AddComponent<Pedal>()._carController = controller;
		GameObject brake = new GameObject("Brake");
		brake.AddComponent<Pedal>()._carController = controller;
		brake.GetComponent<Pedal>()._pedalType = Pedal.PedalType.Brake;
		new GameObject("Left").AddComponent<Steer>()._carController = controller;
		GameObject right = new GameObject("Right");
		right.AddComponent<Steer>()._carController = controller;
		right.GetComponent<Steer>()._steerType = Steer.SteerType.Right;
		GameObject slider = new GameObject("Slider");
		slider.AddComponent<Steer>()._carController = controller;
		// Slider carries both a Steer script and the UI Slider; Player's slide command writes the
		// Slider's value and then sends setSteer to this object.
		slider.AddComponent<Slider>();

		//車
		GameObject car = new GameObject("Car");
		car.tag = ApplicationDefine.TAG_CAR;
		// The Rigidbody sits on the root so that WheelCollider.attachedRigidbody, which walks up
		// the parents, finds it from each wheel child. Engine.stepWheels then writes the yaw rate
		// into its angularVelocity.
		car.AddComponent<Rigidbody>();
		CarMain carMain = car.AddComponent<CarMain>();
		CheckOffTheTrack checkOffTheTrack = car.AddComponent<CheckOffTheTrack>();
		GameObject body = child(car, "Body", new Vector3(0f, 0.8f, 0f));
		body.tag = ApplicationDefine.TAG_CARBODY;
		body.AddComponent<Collider>();

		//煙のプレハブ
		GameObject smoke = Engine.Prefab(new GameObject("Smoke"));
		// Engine.Prefab has taken this object back out of the scene, so it gets no frames.
		// Player's smoke count covers only scene objects tagged Smoke, so it leaves this one out.
		smoke.tag = "Smoke";
		smoke.AddComponent<AutoDestroy>()._destroyTime = 0.5f;

		//タイヤ、モデル、四隅のトリガー
		GameObject[] wheels = new GameObject[4];
		carMain._wheelObject = new GameObject[4];
		checkOffTheTrack._triggers = new GameObject[4];
		// Indices follow WHEEL_NAMES: 0 FrontLeft, 1 FrontRight, 2 RearLeft, 3 RearRight. Player
		// and the tests read the wheel arrays in this order.
		for(int i = 0; i < 4; i++)
		{
			// Even indices go left (x −0.8) and odd ones go right. Indices below 2 go forward (z
			// 1.3) and the rest go back. For example, i = 3 gives (0.8, 0.5, −1.3), which is
			// RearRight.
			Vector3 position = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.5f, i < 2 ? 1.3f : -1.3f);
			wheels[i] = child(car, WHEEL_NAMES[i], position);
			wheels[i].AddComponent<WheelCollider>().radius = 0.5f;
			Wheel wheel = wheels[i].AddComponent<Wheel>();
			wheel._smoke = smoke;
			wheel._squealSound = child(wheels[i], "Squeal", new Vector3());
			wheel._squealSound.AddComponent<AudioSource>();
			carMain._wheelObject[i] = child(car, WHEEL_NAMES[i] + "Model", position);
			// Triggers sit at ground height and half as far again along z, so the front pair is at
			// z 1.95 and the rear pair at −1.95. Player's offtrack and ontrack commands take them
			// in this array order.
			checkOffTheTrack._triggers[i] = child(car, WHEEL_NAMES[i] + "Trigger", new Vector3(position.x, 0f, position.z * 1.5f));
			checkOffTheTrack._triggers[i].AddComponent<Collider>();
			checkOffTheTrack._triggers[i].AddComponent<FlagTriggerEnter>()._targetTag = ApplicationDefine.TAG_GROUND;
		}
		carMain._frontWheel = new[] { wheels[0], wheels[1] };
		carMain._rearWheel = new[] { wheels[2], wheels[3] };

		//ランプと音
		carMain._brakeLamp = child(car, "BrakeLamp", new Vector3(0f, 0.9f, -2f));
		carMain._brakeLamp.AddComponent<Renderer>();
		carMain._backLamp = child(car, "BackLamp", new Vector3(0f, 0.7f, -2f));
		carMain._backLamp.AddComponent<Renderer>();
		// Color32 converts implicitly to Color by dividing each byte by 255, so 90 becomes about
		// 0.353. The tests compare the lamp colours against these casts.
		carMain._brakeColor = new Color32(255, 0, 0, 255);
		carMain._noBrakeColor = new Color32(90, 0, 0, 255);
		carMain._backColor = new Color32(255, 240, 200, 255);
		carMain._soundEngineStart = child(car, "EngineStartSound", new Vector3());
		carMain._soundEngineStart.AddComponent<AudioSource>().Play();
		carMain._soundEngine = child(car, "EngineSound", new Vector3());
		carMain._soundEngine.AddComponent<AudioSource>().Play();

		//エンジン、ブレーキ、ハンドル、ギア
		carMain._engineRotateMax = 270f;
		carMain._maxGear = 5;
		carMain._enginePower = 100f;
		carMain._brakePower = 200f;
		carMain._deltaAccel = 0.05f;
		carMain._deltaBrake = 0.05f;
		carMain._steerAngleMax = 30f;
		carMain._steerSpeed = 60f;
		carMain._minGearSpeed = new[] { 0, 0, 30, 60, 90, 120 };
		carMain._maxGearSpeed = new[] { 0, 40, 80, 120, 160, 200 };

		//カメラ位置と角度
		carMain._normalCamPosition = new Vector3(0f, 3f, -7f);
		carMain._normalCamRotation = new Vector3(15f, 0f, 0f);
		carMain._driverPosition = new Vector3(-0.4f, 1.2f, 0.1f);
		carMain._driverCamRotation = new Vector3(5f, 0f, 0f);
		carMain._bonnetPosition = new Vector3(0f, 1.1f, 1.6f);
		carMain._bonnetCamRotation = new Vector3(12f, 0f, 0f);

		//ゲームマネージャ
		GameObject manager = new GameObject(ApplicationDefine.TAG_RACE_CONTROLLER);
		manager.tag = ApplicationDefine.TAG_RACE_CONTROLLER;
		RaceController raceController = manager.AddComponent<RaceController>();
		raceController._canvasGoal = canvas("CanvasGoal");
		raceController._canvasOffTheTrackl = canvas("CanvasOffTheTrack");
		raceController._raceTime = new GameObject("RaceTime");
		raceController._raceTime.AddComponent<Text>().text = "0.000";
		raceController._raceTime.AddComponent<RaceTime>();

		//メーター
		carMain._takoMaterNeedle = new GameObject("TakoMaterNeedle");
		carMain._takoMaterNeedle.AddComponent<Image>();
		carMain._textSpeedObject = new GameObject("SpeedText");
		carMain._textSpeedObject.AddComponent<Text>().text = "0";

		// These object names are the targets in Player's tap table. Player sends tap to the
		// drive-system buttons and setSteerType to the steering ones.
		driveSystemButton("FF", CarMain.DriveSystem.FF, car);
		driveSystemButton("FR", CarMain.DriveSystem.FR, car);
		driveSystemButton("4WD", CarMain.DriveSystem.FourWD, car);
		steerTypeButton("SteerArrow", CarMain.SteerType.Arrow, car);
		steerTypeButton("SteerSlider", CarMain.SteerType.Slider, car);
		steerTypeButton("SteerDevice", CarMain.SteerType.Device, car);
		new GameObject("Retry").AddComponent<Retry>();

		//カメラ、ゴール、地面
		GameObject mainCamera = new GameObject("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.transform.position = new Vector3(0f, 3f, -7f);
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<CarCamera>()._carObject = car;
		GameObject goal = new GameObject("Goal");
		goal.tag = ApplicationDefine.TAG_GOAL;
		// Player's goal command sends the trigger messages directly, so the goal's z position of
		// 300 plays no part in it.
		goal.transform.position = new Vector3(0f, 0f, 300f);
		goal.AddComponent<Collider>();
		goal.AddComponent<CheckGoal>();
		GameObject ground = new GameObject("Ground");
		ground.tag = ApplicationDefine.TAG_GROUND;
		ground.AddComponent<Collider>();
	}

	/// <summary>
	/// The parent is set while the new object is still at the world origin, and the parent setter
	/// keeps the world pose. So localPosition must be assigned only afterwards for the object to
	/// land relative to the parent.
	/// </summary>
	private static GameObject child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		obj.transform.localPosition = localPosition;
		return obj;
	}

	private static GameObject canvas(string name)
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<Canvas>().enabled = false;
		return obj;
	}

	private static void driveSystemButton(string name, CarMain.DriveSystem driveSystem, GameObject car)
	{
		DebugChangeDriveSystem button = new GameObject(name).AddComponent<DebugChangeDriveSystem>();
		button._driveSystem = driveSystem;
		button._car = car;
	}

	private static void steerTypeButton(string name, CarMain.SteerType steerType, GameObject car)
	{
		DebugChangeSteerType button = new GameObject(name).AddComponent<DebugChangeSteerType>();
		button._steerType = steerType;
		button._carObject = car;
	}
}
