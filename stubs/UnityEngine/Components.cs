// Stand-in for the Unity engine, not the engine: the components and UI parts the scripts use.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 centerOfMass, angularVelocity;
	}

	public class Collider : Component
	{
	}

	public class WheelCollider : Collider
	{
		/// <summary>
		/// rpm is a writable field here, advanced by Engine.stepWheels; Unity's WheelCollider.rpm
		/// is read-only and comes from its physics.
		/// </summary>
		public float rpm, radius, motorTorque, brakeTorque, steerAngle;

		//親をたどって最初のRigidbody
		public Rigidbody attachedRigidbody
		{
			get
			{
				for(Transform t = transform; t != null; t = t.parent)
				{
					if(t.rigidbody != null)
					{
						return t.rigidbody;
					}
				}
				return null;
			}
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Canvas : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		//MainCameraタグのカメラ
		public static Camera main
		{
			get
			{
				GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
				return obj == null ? null : obj.GetComponent<Camera>();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Transform rectTransform { get { return transform; } }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
