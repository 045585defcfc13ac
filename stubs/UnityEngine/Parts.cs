// Stand-in for the Unity engine: renderers, materials, text, sound, cameras, animation, particles
// and textures as plain state holders (nothing is drawn or heard), and the Android JNI entry.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats;

		public bool enabled { get; set; } = true;

		public Material material { get { return materials [0]; } }

		public Material[] materials { get { return mats ??= new Material[] { new Material () }; } }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public Color color = Color.white;

		public Vector2 GetTextureOffset (string propertyName)
		{
			Vector2 offset;
			return offsets.TryGetValue (propertyName, out offset) ? offset : Vector2.zero;
		}

		public void SetTextureOffset (string propertyName, Vector2 offset) { offsets [propertyName] = offset; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Pause () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera cam = go.GetComponent<Camera> ();
					if (cam is not null && cam.enabled)
						return cam;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half the view's height at one unit of depth (perspective) or in world units (orthographic).
		float HalfHeight (float depth) { return orthographic ? orthographicSize : depth * Mathf.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToViewportPoint (Vector3 position)
		{
			Vector3 v = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float h = HalfHeight (v.z);
			if (h == 0f)
				return new Vector3 (0.5f, 0.5f, v.z);
			return new Vector3 ((v.x / (h * aspect) + 1f) * 0.5f, (v.y / h + 1f) * 0.5f, v.z);
		}

		public Vector3 ViewportToWorldPoint (Vector3 position)
		{
			float h = HalfHeight (position.z);
			Vector3 v = new Vector3 ((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * v;
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 v = WorldToViewportPoint (position);
			return new Vector3 (v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return ViewportToWorldPoint (new Vector3 (position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint (new Vector3 (position.x, position.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint (new Vector3 (position.x, position.y, nearClipPlane + 1f));
			return new Ray (near, far - near);
		}
	}

	public class Animation : Behaviour
	{
		string playing;

		public bool Play (string animation)
		{
			playing = animation;
			// Always true here, whereas Unity returns false when no clip of that name can be
			// played.
			return true;
		}

		public bool IsPlaying (string name) { return playing == name; }
	}

	public class ParticleSystem : Component { }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public static class AndroidJNI
	{
		/// <summary>
		/// Only returns 0, the JNI success code, without attaching any thread.
		/// </summary>
		public static int AttachCurrentThread () { return 0; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement { }
}
