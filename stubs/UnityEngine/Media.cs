// Engine stand-in: cameras, sound, animation, art and the Android bridge, keeping the values they are given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float[] layerCullDistances = new float[32];

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		/// <summary>Pixels from the bottom left, z the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) * Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f);
			float z = Mathf.Abs(l.z) < 1e-4f ? 1e-4f : l.z;
			return new Vector3(Screen.width / 2f + l.x / z * f, Screen.height / 2f + l.y / z * f, l.z);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets isPlaying, and it stays true until Stop is called. In Unity it turns
		/// false once a clip that does not loop has finished.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> integers = new Dictionary<string, int>();
		/// <summary>The last trigger set.</summary>
		public string trigger { get; private set; }
		public void SetTrigger(string name) { trigger = name; }
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
		internal void CopyState() { integers = new Dictionary<string, int>(integers); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>The Android bridge: a static call is only logged.</summary>
	public class AndroidJavaClass : IDisposable
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args) =>
			Debug.Log("[android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		public void Dispose() { }
	}
}
