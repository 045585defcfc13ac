// Stand-in for the Unity engine: renderers, materials, text, sound, cameras, animation, particles
// and textures as plain state holders (nothing is drawn or heard), and the Android JNI entry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats;

		public bool enabled { get; set; } = true;

		public Material material
		{
			get { return materials [0]; }
			set { materials [0] = value; }
		}

		public Material sharedMaterial { get { return material; } set { material = value; } }

		public Material[] materials
		{
			get { return mats ??= new Material[] { new Material () }; }
			set { mats = value; }
		}

		public Bounds bounds { get { return new Bounds (transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public Color color = Color.white;
		public Texture mainTexture;

		public Material () { }

		public Material (Material source)
		{
			color = source.color;
			mainTexture = source.mainTexture;
			foreach (KeyValuePair<string, Vector2> pair in source.offsets)
				offsets [pair.Key] = pair.Value;
		}

		public Vector2 mainTextureOffset { get { return GetTextureOffset ("_MainTex"); } set { SetTextureOffset ("_MainTex", value); } }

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
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute, playOnAwake;
		// What the host can read back: the clips given to PlayOneShot, in order.
		public readonly List<AudioClip> oneShots = new List<AudioClip> ();

		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Pause () { isPlaying = false; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip clip) { oneShots.Add (clip); }
		public void PlayOneShot (AudioClip clip, float volumeScale) { oneShots.Add (clip); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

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

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		string playing;

		public AnimationClip clip;

		public bool isPlaying { get { return playing != null; } }

		public bool Play () { return Play (clip is null ? "" : clip.name); }

		public bool Play (string animation)
		{
			playing = animation;
			return true;
		}

		public void CrossFade (string animation) { Play (animation); }

		public bool IsPlaying (string name) { return playing == name; }

		public void Stop () { playing = null; }
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
		public bool enableEmission = true;

		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void Emit (int count) { }
	}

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
		public static int AttachCurrentThread () { return 0; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
	}
}
