// The start program: plays the host's part for the game in src/. It builds scene "main", runs frames
// and turns each typed command into the event that an on-screen control or Unity's physics would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	//押す操作: コマンド名 → オブジェクト名
	private static readonly Dictionary<string, string> _controls = new Dictionary<string, string>
	{
		{ "accel", "Accel" }, { "brake", "Brake" }, { "left", "Left" }, { "right", "Right" },
	};

	//ボタン: コマンド名 → オブジェクト名とメソッド名
	private static readonly Dictionary<string, string[]> _buttons = new Dictionary<string, string[]>
	{
		{ "shiftup", new[] { "CarController", "shiftUp" } },
		{ "shiftdown", new[] { "CarController", "shiftDown" } },
		{ "mt", new[] { "CarController", "setMT" } },
		{ "at", new[] { "CarController", "setAT" } },
		{ "reverse", new[] { "CarController", "toggleBackGear" } },
		{ "camera", new[] { "Main Camera", "nextAngle" } },
		{ "ff", new[] { "FF", "tap" } },
		{ "fr", new[] { "FR", "tap" } },
		{ "4wd", new[] { "4WD", "tap" } },
		{ "arrow", new[] { "SteerArrow", "setSteerType" } },
		{ "slider", new[] { "SteerSlider", "setSteerType" } },
		{ "device", new[] { "SteerDevice", "setSteerType" } },
		{ "retry", new[] { "Retry", "retry" } },
	};

	/// <summary>
	/// Indexed by CarCamera._cameraType: 0 prints normal and 3 prints bonnet.
	/// </summary>
	private static readonly string[] CAMERA_NAMES = { "normal", "chase", "driver", "bonnet" };

	/// <summary>
	/// Prints the screen after start, then one line per command, until input ends or a line trims
	/// to quit.
	/// </summary>
	public static void Main()
	{
		Console.WriteLine(start());
		string line;
		while((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine(command(line));
		}
	}

	//シーン"main"を作り、最初のフレームを回す
	public static string start()
	{
		// Load runs MainScene.build on an empty scene, and the first Frame runs every script's
		// Start before any command arrives.
		Engine.Register("main", MainScene.build);
		Engine.Load("main");
		Engine.Frame();
		return screen();
	}

	//操作のイベントを送ってフレームを回し、画面を1行で返す
	public static string command(string line)
	{
		// Empty entries are removed, so repeated spaces don't matter. Only the first two words
		// count: "press accel now" acts as "press accel".
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "", name = words.Length > 1 ? words[1] : "";
		float value;
		// Invariant culture, so "0.5" parses with a dot under any locale. "reset", "left" or an
		// empty name leave isNumber false.
		bool isNumber = float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		// Every accepted command runs one frame after its event, so the scripts react before the
		// screen is read. Only wait replaces this count.
		int frames = 1;
		switch(verb)
		{
		case "press":
		case "release":
			if(!_controls.ContainsKey(name))
			{
				return unknown(line);
			}
			GameObject.Find(_controls[name]).SendMessage(verb == "press" ? "push" : "release");
			break;
		case "tap":
			if(!_buttons.ContainsKey(name))
			{
				return unknown(line);
			}
			GameObject.Find(_buttons[name][0]).SendMessage(_buttons[name][1]);
			break;
		case "slide":
			GameObject slider = GameObject.Find("Slider");
			if(name == "reset")
			{
				// reset sends resetSteer without writing the slider's value.
				slider.SendMessage("resetSteer");
				break;
			}
			if(!isNumber)
			{
				return unknown(line);
			}
			slider.GetComponent<Slider>().value = value;
			slider.SendMessage("setSteer");
			break;
		case "tilt":
			if(!isNumber)
			{
				return unknown(line);
			}
			//傾けたまま持つ: 重力の横向きの成分が-Z
			Input.gyro.gravity = new Vector3(-value, -(float)Math.Sqrt(Math.Max(0f, 1f - value * value)), 0f);
			break;
		case "key":
			if(name != "escape")
			{
				return unknown(line);
			}
			// The key counts for this command's one frame only, because Engine.Frame clears it at
			// the end of the frame.
			Input.PressKey(KeyCode.Escape);
			break;
		case "goal":
			trigger("OnTriggerEnter", GameObject.FindGameObjectWithTag(ApplicationDefine.TAG_CARBODY), GameObject.Find("Goal"));
			break;
		case "offtrack":
		case "ontrack":
			//四隅のトリガーの最初のN個が地面に入る(出る)
			int count = words.Length > 1 ? (int)value : 4;
			if(words.Length > 1 && (!isNumber || value != count || count < 0 || count > 4))
			{
				return unknown(line);
			}
			GameObject[] triggers = GameObject.FindGameObjectWithTag(ApplicationDefine.TAG_CAR).GetComponent<CheckOffTheTrack>()._triggers;
			for(int i = 0; i < count; i++)
			{
				trigger(verb == "offtrack" ? "OnTriggerEnter" : "OnTriggerExit", triggers[i], GameObject.Find("Ground"));
			}
			break;
		case "wait":
			// wait 0 runs no frame and just reprints the screen. A negative count or a non-integer
			// is rejected.
			if(!int.TryParse(name, out frames) || frames < 0)
			{
				return unknown(line);
			}
			break;
		default:
			return unknown(line);
		}
		for(int i = 0; i < frames; i++)
		{
			Engine.Frame();
		}
		return screen();
	}

	/// <summary>
	/// A rejected command sends nothing and runs no frame.
	/// </summary>
	private static string unknown(string line)
	{
		return "unknown command: " + line.Trim();
	}

	//Unityの物理と同じく、両方のオブジェクトに相手のコライダーを送る
	private static void trigger(string message, GameObject a, GameObject b)
	{
		a.SendMessage(message, b.GetComponent<Collider>());
		b.SendMessage(message, a.GetComponent<Collider>());
	}

	//画面に出ているもの、前輪の切れ角と各タイヤのトルク
	public static string screen()
	{
		// Reads state only and runs no frame, so two calls in a row return the same line.
		CarMain carMain = GameObject.FindGameObjectWithTag(ApplicationDefine.TAG_CAR).GetComponent<CarMain>();
		RaceController race = GameObject.Find(ApplicationDefine.TAG_RACE_CONTROLLER).GetComponent<RaceController>();
		// Euler z comes back in the range 0–360. The format below shifts anything above 0 down by
		// 360, so 270 prints as −90.0 and 0 stays 0.0.
		float needle = carMain._takoMaterNeedle.GetComponent<Image>().rectTransform.rotation.eulerAngles.z;
		bool squeal = false;
		string wheels = "";
		// Front wheels then rear wheels: FrontLeft, FrontRight, RearLeft, RearRight, in the order
		// MainScene builds them.
		foreach(GameObject wheel in new List<GameObject>(carMain._frontWheel) { carMain._rearWheel[0], carMain._rearWheel[1] })
		{
			WheelCollider c = wheel.GetComponent<WheelCollider>();
			squeal |= wheel.GetComponent<Wheel>()._squealSound.audio.isPlaying;
			wheels += string.Format(CultureInfo.InvariantCulture, " | {0} motor {1:F1} brake {2:F1}", wheel.name, c.motorTorque, c.brakeTorque);
		}
		return string.Format(CultureInfo.InvariantCulture,
			"time {0} | speed {1} | needle {2:F1} | pitch {3:F2} | brake lamp {4} | back lamp {5} | goal {6} | off track {7} | camera {8} {9} | smoke {10} | squeal {11} | steer {12:F1}{13}",
			race._raceTime.GetComponent<Text>().text, carMain._textSpeedObject.GetComponent<Text>().text,
			needle > 0f ? needle - 360f : needle, carMain._soundEngine.audio.pitch,
			carMain._brakeLamp.renderer.material.color, carMain._backLamp.renderer.material.color,
			race._canvasGoal.GetComponent<Canvas>().enabled ? "shown" : "hidden", race._canvasOffTheTrackl.GetComponent<Canvas>().enabled ? "shown" : "hidden",
			CAMERA_NAMES[Camera.main.GetComponent<CarCamera>()._cameraType], Camera.main.transform.position,
			GameObject.FindGameObjectsWithTag("Smoke").Length, squeal ? "on" : "off",
			carMain._frontWheel[0].GetComponent<WheelCollider>().steerAngle, wheels);
	}
}
