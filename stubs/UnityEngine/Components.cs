// Stand-in for the game engine's built-in components: they keep state, timed where the scripts
// check it (animation states, audio), and draw or play nothing. Missing art is a blank placeholder
// with a name and a size or length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public RenderTexture targetTexture;

		/// <summary>A point of the view (0..1 across and up, z metres ahead) in the world, in perspective.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Quaternion r = transform.rotation;
			return transform.position + r * new Vector3((position.x * 2 - 1) * halfWidth, (position.y * 2 - 1) * halfHeight, position.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public bool castShadows = true;
		public bool receiveShadows = true;

		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.material = material.Copy();
			return copy;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		internal Material Copy()
		{
			Material copy = (Material)MemberwiseClone();
			foreach (KeyValuePair<string, Color> c in colors) copy.colors[c.Key] = c.Value;
			return copy;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;

		public Texture(string name, int width, int height)
		{
			this.name = name;
			this.width = width;
			this.height = height;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : base("render texture", width, height)
		{
		}
	}

	public class Font : Object
	{
		public Font(string name)
		{
			this.name = name;
		}
	}

	public class MeshFilter : Component
	{
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public Material material;
	}

	public class TextAsset : Object
	{
		public string text;

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public enum WrapMode { Default, Once, Loop, ClampForever }

	public class AnimationState
	{
		public string name;
		public float length;
		public float time;
		public float speed = 1;
		public float weight;
		public int layer;
		public WrapMode wrapMode;
		internal bool enabled;
		internal float targetWeight;
		internal float fadeRate;

		internal void Stop()
		{
			enabled = false;
			time = 0;
			weight = 0;
		}

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	/// <summary>Timed clip states: enabled states advance by deltaTime x speed; weights fade in and out.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

		/// <summary>The host adds the clips, by name, length and wrap mode.</summary>
		public void AddClip(string name, float length, WrapMode wrapMode)
		{
			states.Add(new AnimationState { name = name, length = length, wrapMode = wrapMode });
		}

		/// <summary>Plays the clip at full weight and stops the others on its layer.</summary>
		public void Play(string name)
		{
			AnimationState state = this[name];
			foreach (AnimationState other in states.Where(s => s.layer == state.layer)) other.Stop();
			state.enabled = true;
			state.weight = state.targetWeight = 1;
		}

		/// <summary>Fades the clip in while the others on its layer fade out and stop.</summary>
		public void CrossFade(string name, float fadeLength = 0.3f)
		{
			AnimationState state = this[name];
			foreach (AnimationState other in states.Where(s => s.layer == state.layer && s != state && s.enabled))
			{
				other.targetWeight = 0;
				other.fadeRate = 1 / fadeLength;
			}
			state.enabled = true;
			state.targetWeight = 1;
			state.fadeRate = 1 / fadeLength;
		}

		public void Stop()
		{
			foreach (AnimationState state in states) state.Stop();
		}

		public bool IsPlaying(string name)
		{
			return this[name].enabled;
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states.Where(s => s.enabled))
			{
				s.time += deltaTime * s.speed;
				float step = s.fadeRate * deltaTime;
				s.weight = Math.Abs(s.targetWeight - s.weight) <= step ? s.targetWeight : s.weight + Math.Sign(s.targetWeight - s.weight) * step;
				if (s.weight <= 0 && s.targetWeight == 0 || s.time >= s.length && (s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default))
					s.Stop();
				else if (s.wrapMode == WrapMode.ClampForever)
					s.time = Math.Min(s.time, s.length);
			}
		}

		internal override Component Copy()
		{
			Animation copy = (Animation)base.Copy();
			copy.states = states.Select(s => s.Copy()).ToList();
			return copy;
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>Plays nothing; isPlaying turns false once a clip that does not loop has played its length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		float playTime;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			playTime = 0;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		/// <summary>A one-shot at a point; the host's report lists it.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Host.oneShots.Add((clip, position, volume));
		}

		internal void Advance(float deltaTime)
		{
			playTime += deltaTime;
			if (isPlaying && !loop && playTime >= clip.length) isPlaying = false;
		}
	}

	public class CharacterController : Component
	{
		/// <summary>Moves by speed x deltaTime on x and z.</summary>
		public void SimpleMove(Vector3 speed)
		{
			transform.position = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
		}
	}
}
