/*
 * Checks the game end to end, one test per job: each test feeds steps in Player's command syntax
 * and then asserts on the car's wheels, lamps, sounds, UI texts and canvases. Helpers such as run,
 * car, wheel, steer, speed and gear are inherited from SceneTest. Player runs one frame per
 * command and N frames for wait N, so the asserted numbers follow from counting frames of 0.02 s
 * each.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//../shared/JOBS.md の仕事ごとに1つ
public class JobTests : SceneTest
{
	[Fact]
	public void StartSetsGravityAndCountsTheTime()
	{
		// Physics.gravity is a static field shared across tests, so it is zeroed first to show
		// that start itself sets y to −98.
		Physics.gravity = new Vector3();
		Player.start();
		Assert.Equal(-98f, Physics.gravity.y);
		// start runs one frame of 0.02 s. The 49 more frames make 50, and 50 × 0.02 = 1.000.
		Assert.Equal("0.020", text("RaceTime"));
		run("wait 49");
		Assert.Equal("1.000", text("RaceTime"));
	}

	[Fact]
	public void AccelDrivesTheFrontAxleAndRaisesTheSpeed()
	{
		run("press accel");
		// The order is FrontLeft, FrontRight, RearLeft, RearRight, so only the front pair gets
		// torque.
		Assert.Equal(new[] { 5f, 5f, 0f, 0f }, motors());
		Assert.Equal(NONE, brakes());
		Assert.False(car._soundEngineStart.audio.isPlaying);
		run("wait 20");
		int before = speed;
		run("wait 20");
		Assert.True(before > 0 && speed > before);
	}

	[Fact]
	public void BrakeRampsToFullOnEveryWheelAndStopsTheCar()
	{
		run("press accel", "wait 40", "release accel", "press brake");
		Assert.Equal((Color)car._brakeColor, lamp(car._brakeLamp));
		Assert.Equal(NONE, motors());
		float first = wheel(0).brakeTorque;
		run("wait 1");
		Assert.True(wheel(0).brakeTorque > first);
		run("wait 20");
		// 200 is the _brakePower that MainScene sets.
		Assert.Equal(new[] { 200f, 200f, 200f, 200f }, brakes());
		run("wait 100");
		Assert.Equal(0, speed);
	}

	[Fact]
	public void ReleasedPedalsDragOnlyAboveOneKmh()
	{
		run("wait 1");
		Assert.Equal(NONE, brakes());
		run("press accel", "wait 40", "release accel");
		Assert.Equal(new[] { 40f, 40f, 40f, 40f }, brakes());
		Assert.Equal(NONE, motors());
		Assert.Equal((Color)car._noBrakeColor, lamp(car._brakeLamp));
	}

	[Fact]
	public void ArrowsStepTheSteeringWithinTheLimitAndRaiseThePower()
	{
		run("press right");
		// 1.2 is _steerSpeed 60 °/s × 0.02 s for the press frame. Twenty-five such steps reach the
		// 30 of _steerAngleMax, so the next 30 frames end at the limit.
		Assert.Equal(1.2f, steer, 4);
		run("wait 30");
		Assert.Equal(30f, steer);
		run("press accel", "wait 25");
		Assert.Equal(200f, wheel(0).motorTorque, 3);
		run("release right");
		Assert.Equal(0f, steer);
		run("press left", "wait 30");
		Assert.Equal(-30f, steer);
	}

	[Fact]
	public void SliderSetsTheSteeringWithinOneAndResets()
	{
		run("tap slider", "slide 0.5");
		// 15 is 0.5 of the 30-degree limit; slide 2 and slide −2 stop at ±30.
		Assert.Equal(15f, steer);
		run("slide 2");
		Assert.Equal(30f, steer);
		run("slide -2");
		Assert.Equal(-30f, steer);
		run("slide reset");
		Assert.Equal(0f, steer);
		Assert.Equal(0f, GameObject.Find("Slider").GetComponent<Slider>().value);
	}

	[Fact]
	public void TiltSteersAndRollsTheCamera()
	{
		run("tap device", "tilt 0.5");
		// tilt 0.5 writes gravity x as −0.5, and −15 is that value times the 30-degree limit.
		Assert.Equal(-15f, steer);
		//傾けたまま持っていれば切れ角も保つ
		run("wait 10");
		Assert.Equal(-15f, steer);
		Assert.Equal(15f, Camera.main.transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void ShiftingByHandStaysWithinTheGearsAndIsLogged()
	{
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		run("tap shiftdown", "tap shiftup", "tap shiftup", "tap shiftup", "tap shiftup", "tap shiftup");
		Console.SetOut(output);
		// The first shiftdown logs 1速, and the last shiftup, past _maxGear 5, logs 5速 again.
		Assert.Equal(new[] { "1速", "2速", "3速", "4速", "5速", "5速" }, log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void AutomaticGearsShiftUpWhenPeggedAndDownWhenSlow()
	{
		run("tap at", "press accel");
		// Runs at most 300 frames, stopping at the first frame in which the gear leaves 1.
		for(int i = 0; i < 300 && gear == 1; i++)
		{
			run("wait 1");
		}
		Assert.Equal(3f, pitch);
		run("wait 250");
		Assert.True(gear >= 3 && pitch < 3f);
		run("release accel", "press brake");
		for(int g = gear; gear == g; )
		{
			run("wait 1");
		}
		Assert.True(pitch < 1.5f);
		run("wait 150");
		Assert.Equal(0, speed);
		Assert.Equal(1, gear);
	}

	[Fact]
	public void ReverseLightsTheLampAndDrivesBackwardsAtHalfTorque()
	{
		run("tap reverse");
		Assert.Equal((Color)car._backColor, lamp(car._backLamp));
		run("press accel");
		Assert.Equal(-2.5f, wheel(0).motorTorque);
		run("wait 30", "tap reverse");
		Assert.Equal(Color.white, lamp(car._backLamp));
		// 100 × 0.5 forward, ×10 on a wheel still turning backwards
		Assert.Equal(500f, wheel(0).motorTorque);
	}

	[Fact]
	public void OnlyTheChosenAxleIsDrivenAndReleaseClearsIt()
	{
		run("tap fr", "press accel");
		Assert.Equal(new[] { 0f, 0f, 5f, 5f }, motors());
		run("release accel");
		Assert.Equal(NONE, motors());
		run("tap 4wd", "press accel");
		Assert.All(motors(), m => Assert.True(m > 0f));
		run("release accel");
		Assert.Equal(NONE, motors());
		run("tap ff", "press accel");
		Assert.True(wheel(0).motorTorque > 0f && wheel(1).motorTorque > 0f && wheel(2).motorTorque == 0f && wheel(3).motorTorque == 0f);
	}

	[Fact]
	public void EachSteeringTypeTakesOnlyItsOwnControl()
	{
		run("press right", "slide 0.5", "tilt 0.5");
		// The three commands run three frames, and only the arrow is taken: 3 × 1.2 = 3.6.
		Assert.Equal(3.6f, steer, 4);
		run("release right", "tap slider", "press right", "tilt 0.5");
		Assert.Equal(0f, steer);
		run("release right", "tap device", "tilt 0.2", "press left");
		// Only tilt 0.2 steers in device mode: −0.2 × 30 = −6.
		Assert.Equal(-6f, steer, 4);
	}

	[Fact]
	public void DashboardShowsSpeedNeedleAndPitch()
	{
		run("press accel", "wait 30");
		float kmh = 0f;
		for(int i = 0; i < 4; i++)
		{
			// rpm × 2π × radius gives metres per minute; × 60 / 1000 turns that into km/h, and / 4
			// averages the four wheels.
			kmh += wheel(i).rpm * 2f * Mathf.PI * wheel(i).radius * 60f / 1000f / 4f;
		}
		Assert.Equal(((int)kmh).ToString(), text("SpeedText"));
		float rate = 1f + kmh / 20f;
		Assert.Equal(rate, pitch, 3);
		// Subtracting 360 does what Player.screen does for angles above 0, so the needle becomes
		// negative.
		float needle = car._takoMaterNeedle.GetComponent<Image>().rectTransform.rotation.eulerAngles.z - 360f;
		// The needle should stand at 90 × rate degrees below zero, within 2.01.
		Assert.InRange(-needle, 90f * rate - 2.01f, 90f * rate + 2.01f);
	}

	[Fact]
	public void CameraCyclesThroughTheViews()
	{
		Transform camera = Camera.main.transform;
		near(car._normalCamPosition, camera.position);
		run("tap camera");
		//_smoothing 5 × 0.02秒で残りの10%
		near(new Vector3(0f, 3f, -6.3f), camera.position);
		Assert.Equal(25.46f, camera.rotation.eulerAngles.x, 1);
		run("wait 60");
		Assert.Equal(30f, camera.rotation.eulerAngles.x, 3);
		run("tap camera");
		near(car._driverPosition, camera.localPosition);
		Assert.Equal(car._driverCamRotation.x, camera.localRotation.eulerAngles.x, 3);
		run("tap camera");
		near(car._bonnetPosition, camera.localPosition);
		Assert.Equal(car._bonnetCamRotation.x, camera.localRotation.eulerAngles.x, 3);
		run("tap camera");
		near(car._normalCamPosition, camera.localPosition);
	}

	[Fact]
	public void GoalShowsTheCanvasStopsTheTimerAndHoldsTheCar()
	{
		run("press accel", "press right", "wait 20", "goal");
		Assert.True(shown("CanvasGoal"));
		string time = text("RaceTime");
		run("wait 10", "offtrack");
		Assert.Equal(time, text("RaceTime"));
		Assert.False(shown("CanvasOffTheTrack"));
		Assert.Equal(NONE, motors());
		Assert.Equal(new[] { 200f, 200f, 200f, 200f }, brakes());
		Assert.Equal(0f, steer);
	}

	[Fact]
	public void LeavingTheTrackNeedsAllFourCorners()
	{
		// offtrack 3 sends OnTriggerEnter with Ground to triggers 0–2 only. The fourth, sent to
		// trigger 3 by hand and not back to Ground, completes the set.
		run("offtrack 3");
		Assert.False(shown("CanvasOffTheTrack"));
		//地面に触れたまま他のコライダーが出入りしてもはずれない
		GameObject[] triggers = car.GetComponent<CheckOffTheTrack>()._triggers;
		Collider goal = GameObject.Find("Goal").GetComponent<Collider>();
		triggers[0].SendMessage("OnTriggerEnter", goal);
		triggers[0].SendMessage("OnTriggerExit", goal);
		triggers[3].SendMessage("OnTriggerEnter", GameObject.Find("Ground").GetComponent<Collider>());
		run("wait 1");
		Assert.True(shown("CanvasOffTheTrack"));
		string time = text("RaceTime");
		run("wait 5", "goal");
		Assert.Equal(time, text("RaceTime"));
		Assert.False(shown("CanvasGoal"));
	}

	[Fact]
	public void RetryAndTheBackKeyLoadTheSceneAgain()
	{
		// tap retry only records the level, and Engine.Frame reloads at the end of that same
		// frame. So the new scene has run no frame yet and shows 0.000.
		run("wait 10", "goal", "tap retry");
		Assert.Equal("0.000", text("RaceTime"));
		Assert.False(shown("CanvasGoal"));
		Assert.False(GameObject.Find(ApplicationDefine.TAG_RACE_CONTROLLER).GetComponent<RaceController>()._isRaceFinish);
		run("wait 1");
		Assert.Equal("0.020", text("RaceTime"));
		run("offtrack", "key escape");
		Assert.False(shown("CanvasOffTheTrack"));
		Assert.Equal("0.000", text("RaceTime"));
	}

	[Fact]
	public void HardSteeringAtSpeedSmokesAndSqueals()
	{
		// 150 frames give 3 s of acceleration under AT before 20 frames of hard right steering.
		run("tap at", "press accel", "wait 150", "press right", "wait 20");
		Assert.True(smoke > 0);
		Assert.True(car._frontWheel[0].GetComponent<Wheel>()._squealSound.audio.isPlaying);
		run("release right");
		Assert.False(car._frontWheel[0].GetComponent<Wheel>()._squealSound.audio.isPlaying);
		run("wait 30");
		// 30 frames are 0.6 s, longer than the 0.5 _destroyTime that MainScene gives the smoke
		// prefab.
		Assert.Equal(0, smoke);
	}
}
