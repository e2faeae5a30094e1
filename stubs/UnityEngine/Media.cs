// Stand-in for the Unity engine (not rebuilt): textures with blank placeholder pixels, materials, renderers,
// sound (recorded for the host to print, no audio), animation, particles, texts and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		readonly Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
		}

		public Color GetPixel(int x, int y) {
			x = Math.Max(0, Math.Min(width - 1, x));
			y = Math.Max(0, Math.Min(height - 1, y));
			return pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		static string Name(AudioClip clip) { return clip == null ? "-" : clip.name; }

		public void Play() {
			isPlaying = true;
			// Only adds a line to the host output and plays no sound, where Unity's
			// AudioSource.Play plays the clip.
			Engine.Output.Add(string.Format("music: {0} plays at {1:0.00}", Name(clip), volume));
		}
		public void Stop() {
			isPlaying = false;
			Engine.Output.Add("music: " + Name(clip) + " stops");
		}
		public void Pause() {
			isPlaying = false;
			Engine.Output.Add("music: " + Name(clip) + " pauses");
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			Engine.Output.Add(string.Format("sound: {0} at {1:0.00}", Name(clip), volume));
		}
	}

	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationState {
		public int layer;
		public AnimationBlendMode blendMode;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		public bool Play() { return Play("default"); }
		/// <summary>
		/// Plays nothing and returns true for any name, where Unity returns false when no animation
		/// of that name exists.
		/// </summary>
		public bool Play(string name) { return true; }
	}

	public class ParticleEmitter : Component {
		public float minEmission;
		public float maxEmission;

		public void Emit() {
			Engine.Output.Add(string.Format("particles: {0} ({1:0} to {2:0})", name, minEmission, maxEmission));
		}
	}

	public class GUIText : Behaviour {
		public string text = string.Empty;
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	// A perspective camera looking along +z; its rotation is not used.
	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main {
			// Returns the first active camera found, with no check of the MainCamera tag that
			// Unity's Camera.main requires.
			get { return (Camera)Object.FindObjectOfType(typeof(Camera)); }
		}

		float HalfHeight(float distance) { return distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		// x, y in pixels from the bottom left, z the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float h = HalfHeight(p.z);
			Vector3 c = transform.position;
			return new Vector3(c.x + ((p.x / Screen.width) * 2 - 1) * h * Aspect, c.y + ((p.y / Screen.height) * 2 - 1) * h, c.z + p.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 c = transform.position;
			float d = p.z - c.z, h = HalfHeight(d);
			return new Vector3((p.x - c.x) / (h * Aspect) * 0.5f + 0.5f, (p.y - c.y) / h * 0.5f + 0.5f, d);
		}
	}
}
