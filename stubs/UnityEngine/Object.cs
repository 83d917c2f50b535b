// Stand-in for the Unity engine, not the engine: objects, components and transforms of a scene.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		//t秒後にシーンから消す
		public static void Destroy(Object obj, float t)
		{
			// Only GameObjects can be destroyed here, because a component fails the cast; Unity's
			// Destroy accepts components too.
			Engine.destroyLater((GameObject)obj, t);
		}

		//プレハブを複製する(コンポーネントとその値も)
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Copies only the root's own components, shallowly, and no child objects; Unity's
			// Instantiate clones the whole hierarchy.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			foreach(Component c in source._components)
			{
				if(!(c is Transform))
				{
					copy.add((Component)c.MemberwiseClone());
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)add(new T());
		}

		internal Component add(Component c)
		{
			c.gameObject = this;
			_components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component c in _components)
			{
				if(c is T t)
				{
					return t;
				}
			}
			return null;
		}

		public bool CompareTag(string tag) { return this.tag == tag; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		//スクリプトのメソッドを名前で呼ぶ(Unityと同じく private でも)
		public void SendMessage(string methodName, object value = null)
		{
			// A message that no script handles is silently dropped here; Unity's SendMessage
			// reports an error by default when there is no receiver.
			foreach(Component c in _components.ToArray())
			{
				if(c is MonoBehaviour b)
				{
					Engine.call(b, methodName, value);
				}
			}
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _started;
	}

	//親をたどってワールドの位置と角度を合成する(スケールなし)
	public class Transform : Component
	{
		private Transform _parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				// Setting the parent keeps the world pose.
				Vector3 p = position;
				Quaternion r = rotation;
				_parent = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		//ワールド上の一点を向く(上は常にy)
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			double flat = System.Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler(new Vector3((float)System.Math.Atan2(-d.y, flat) * Mathf.Rad2Deg, (float)System.Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f));
		}

		//自分の軸で回す
		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers);
		}
	}
}
