// Stand-in for the Unity engine: audio timing, renderers and materials, GUI elements, particles
// and the camera. Nothing is drawn or heard: each part only keeps the state a player would see.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		float mTime;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			mTime = 0;
		}

		public void Stop() { isPlaying = false; }

		internal void Advance(float deltaTime)
		{
			if (!isPlaying)
				return;
			mTime += deltaTime;
			if (mTime >= clip.length)
			{
				isPlaying = loop;
				mTime = loop ? mTime - clip.length : 0;
			}
		}
	}

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
		internal Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		internal Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		internal Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color color;
			return colors.TryGetValue(propertyName, out color) ? color : Color.white;
		}

		public void SetTexture(string propertyName, Texture2D texture) { textures[propertyName] = texture; }

		public Texture2D GetTexture(string propertyName)
		{
			Texture2D texture;
			return textures.TryGetValue(propertyName, out texture) ? texture : null;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }

		public Vector2 mainTextureOffset
		{
			get
			{
				Vector2 offset;
				return offsets.TryGetValue("_MainTex", out offset) ? offset : Vector2.zero;
			}
			set { offsets["_MainTex"] = value; }
		}

		internal override Object Copy()
		{
			var copy = (Material)base.Copy();
			copy.colors = new Dictionary<string, Color>(colors);
			copy.textures = new Dictionary<string, Texture2D>(textures);
			copy.offsets = new Dictionary<string, Vector2>(offsets);
			copy.scales = new Dictionary<string, Vector2>(scales);
			return copy;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Object Copy()
		{
			var copy = (Renderer)base.Copy();
			copy.material = (Material)material.Copy();
			return copy;
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		float mBurstTime;

		// Particles sent out by Emit(count), or while emit is on, stay in sight for a second.
		public int particleCount { get; private set; }

		public void Emit(int count)
		{
			// Unity's legacy emitter adds count particles to those still alive; here the count is
			// replaced, so Emit(5) after Emit(10) leaves 5, and the one-second timer restarts.
			particleCount = count;
			mBurstTime = 1;
		}

		internal void Advance(float deltaTime)
		{
			if (emit)
				Emit(System.Math.Max(particleCount, 1));
			mBurstTime -= deltaTime;
			if (mBurstTime <= 0)
				particleCount = 0;
		}
	}

	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				GameObject found = GameObject.FindWithTag("MainCamera");
				return found == null ? null : found.camera;
			}
		}

		// Perspective through the camera's transform; z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0) * position.z;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			var local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}
}
