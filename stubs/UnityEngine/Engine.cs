// Stand-in for the Unity engine, not the engine: its own part, plain and deterministic. It keeps the
// objects of the loaded scene and runs its frames, and holds the static services the scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly Dictionary<string, Action> _levels = new Dictionary<string, Action>();
		private static readonly Dictionary<GameObject, float> _destroyTimes = new Dictionary<GameObject, float>();
		private static float _time;
		internal static string _nextLevel;

		//モータートルクとブレーキトルクが1フレームで回転数を変える割合
		private const float WHEEL_FACTOR = 0.02f;
		//前輪の切れ角と回転数から車体のヨー角速度(rad/s)を出す割合
		private const float YAW_FACTOR = 0.0001f;

		//シーンを作る処理を名前で登録する
		public static void Register(string level, Action build) { _levels[level] = build; }

		//シーンを空にして作り直す
		public static void Load(string level)
		{
			objects.Clear();
			_destroyTimes.Clear();
			_levels[level]();
		}

		//Instantiate用のプレハブ: シーンには入れない
		public static GameObject Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			return prefab;
		}

		internal static void add(GameObject obj) { objects.Add(obj); }
		internal static void destroyLater(GameObject obj, float t) { _destroyTimes[obj] = _time + t; }

		//1フレーム: Start、FixedUpdate、タイヤ、Update、期限の来たDestroy、LoadLevel
		public static void Frame()
		{
			foreach(MonoBehaviour b in scripts())
			{
				if(!b._started)
				{
					b._started = true;
					call(b, "Start", null);
				}
			}
			// FixedUpdate runs exactly once per Frame here; Unity runs it zero or more times per
			// frame to keep a fixed timestep.
			foreach(MonoBehaviour b in scripts())
			{
				call(b, "FixedUpdate", null);
			}
			stepWheels();
			foreach(MonoBehaviour b in scripts())
			{
				call(b, "Update", null);
			}
			_time += Time.deltaTime;
			foreach(KeyValuePair<GameObject, float> d in new List<KeyValuePair<GameObject, float>>(_destroyTimes))
			{
				if(d.Value <= _time)
				{
					objects.Remove(d.Key);
					_destroyTimes.Remove(d.Key);
				}
			}
			Input._keyDown = null;
			if(_nextLevel != null)
			{
				string level = _nextLevel;
				_nextLevel = null;
				Load(level);
			}
		}

		private static List<MonoBehaviour> scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject obj in objects)
			{
				foreach(Component c in obj._components)
				{
					if(c is MonoBehaviour b)
					{
						list.Add(b);
					}
				}
			}
			return list;
		}

		//メッセージはprivateでも名前で呼ぶ
		internal static void call(MonoBehaviour b, string methodName, object value)
		{
			MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null)
			{
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}

		//物理エンジンの代わり: 回転数はモーターで増え、ブレーキで0まで減る。車体は前輪の切れ角と回転数で回る
		private static void stepWheels()
		{
			List<WheelCollider> wheels = new List<WheelCollider>();
			foreach(GameObject obj in objects)
			{
				Rigidbody body = obj.GetComponent<Rigidbody>();
				if(body != null)
				{
					body.angularVelocity = new Vector3();
				}
				WheelCollider wheel = obj.GetComponent<WheelCollider>();
				if(wheel != null)
				{
					wheels.Add(wheel);
				}
			}
			foreach(WheelCollider w in wheels)
			{
				w.rpm += w.motorTorque * WHEEL_FACTOR;
				float brake = w.brakeTorque * WHEEL_FACTOR;
				w.rpm = w.rpm > 0f ? Math.Max(0f, w.rpm - brake) : Math.Min(0f, w.rpm + brake);
				Rigidbody body = w.attachedRigidbody;
				if(body != null)
				{
					body.angularVelocity.y += w.steerAngle * w.rpm * YAW_FACTOR;
				}
			}
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 s for every frame here; in Unity, outside FixedUpdate, deltaTime is the
		/// measured duration of the last frame.
		/// </summary>
		public const float deltaTime = 0.02f;
	}

	public enum KeyCode
	{
		Escape = 27
	}

	/// <summary>
	/// gravity is a plain field here that Player's tilt command writes; in Unity, Gyroscope.gravity
	/// is read-only and comes from the device.
	/// </summary>
	public class Gyroscope
	{
		public bool enabled;
		//端末の向きで見た重力(単位はg)
		public Vector3 gravity;
	}

	public static class Input
	{
		internal static KeyCode? _keyDown;
		public static readonly Gyroscope gyro = new Gyroscope();
		public static bool GetKeyDown(KeyCode key) { return _keyDown == key; }

		//このフレームだけキーを押す(外から)
		public static void PressKey(KeyCode key) { _keyDown = key; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}

	public static class Application
	{
		//フレームの終わりにシーンを作り直す
		public static void LoadLevel(string name) { Engine._nextLevel = name; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
