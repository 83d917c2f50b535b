/*
 * Base for scene tests: the constructor restarts the scene, run feeds player commands in order,
 * and static helpers read the car state, wheels, UI text, canvas visibility and lamp colours by
 * finding the objects in the scene again at each call.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene is the engine's one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//各テストはシーン"main"を作り直し、プレイヤーのコマンドで操作する
public abstract class SceneTest
{
	/// <summary>
	/// Four zeros, one per wheel in wheel(i) order, to compare with motors() or brakes() when no
	/// torque should act.
	/// </summary>
	protected static readonly float[] NONE = { 0f, 0f, 0f, 0f };

	protected SceneTest()
	{
		Player.start();
	}

	protected static void run(params string[] commands)
	{
		foreach(string command in commands)
		{
			Player.command(command);
		}
	}

	protected static CarMain car { get { return GameObject.FindGameObjectWithTag(ApplicationDefine.TAG_CAR).GetComponent<CarMain>(); } }
	protected static float steer { get { return wheel(0).steerAngle; } }
	protected static float pitch { get { return car._soundEngine.audio.pitch; } }
	/// <summary>
	/// Parses the speed shown on screen, so text that is not an integer throws.
	/// </summary>
	protected static int speed { get { return int.Parse(text("SpeedText")); } }
	protected static int smoke { get { return GameObject.FindGameObjectsWithTag("Smoke").Length; } }
	/// <summary>
	/// Reads the private _nowGear field by reflection; this throws if the field is renamed or is
	/// not an int.
	/// </summary>
	protected static int gear { get { return (int)typeof(CarMain).GetField("_nowGear", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(car); } }

	//前左、前右、後左、後右
	protected static WheelCollider wheel(int i)
	{
		return (i < 2 ? car._frontWheel[i] : car._rearWheel[i - 2]).GetComponent<WheelCollider>();
	}

	protected static float[] motors() { return new[] { wheel(0).motorTorque, wheel(1).motorTorque, wheel(2).motorTorque, wheel(3).motorTorque }; }
	protected static float[] brakes() { return new[] { wheel(0).brakeTorque, wheel(1).brakeTorque, wheel(2).brakeTorque, wheel(3).brakeTorque }; }
	protected static string text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	protected static bool shown(string canvas) { return GameObject.Find(canvas).GetComponent<Canvas>().enabled; }
	protected static Color lamp(GameObject obj) { return obj.renderer.material.color; }

	protected static void near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	}
}
