// Stand-in for the Unity engine (UnityEngine): only the members that src/ and the example call.
// It draws nothing and plays no sound. Audio sources keep time on Time.unscaledTime, which the
// engine's frames (the example) advance; Handheld counts vibrations in place of a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null);
		}

		/// <summary>
		/// Takes a GameObject out of play: its sources stop, it leaves its parent and its components
		/// no longer run.
		/// </summary>
		public static void Destroy(Object o)
		{
			GameObject gameObject = (GameObject)o;
			foreach (AudioSource source in gameObject.GetComponents<AudioSource>())
			{
				source.Stop();
			}
			gameObject.transform.parent = null;
			gameObject.SetActive(false);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		private Transform mParent;
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		private readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject()
		{
			transform = AddComponent<Transform>();
		}

		public GameObject(string name) : this()
		{
			this.name = name;
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Unity 4's shortcut to the object's AudioSource.
		/// </summary>
		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float unscaledTime;
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// One AudioClip for each WAV file in the folder Resources/path beside the program.
		/// </summary>
		public static Object[] LoadAll(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(folder)) return new Object[0];
			return Directory.GetFiles(folder).OrderBy(file => file).Select(file =>
			{
				// A plain WAV header holds the bytes per second at 28 and the size of the samples at 40.
				byte[] wav = File.ReadAllBytes(file);
				float length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28);
				return (Object)new AudioClip(Path.GetFileNameWithoutExtension(file), length);
			}).ToArray();
		}
	}

	public static class Debug
	{
		public static void LogWarning(object message)
		{
			Console.WriteLine("warning: " + message);
		}
	}

	public static class Handheld
	{
		/// <summary>
		/// How often Vibrate was called, so that a run can show it.
		/// </summary>
		public static int vibrations;

		public static void Vibrate()
		{
			vibrations++;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float pitch = 1f;
		public float volume = 1f;
		/// <summary>
		/// The last clip given to PlayOneShot, so that a run can show it.
		/// </summary>
		public AudioClip lastOneShot;
		private bool playing;
		private float playEnd;
		private float oneShotEnd;

		public bool isPlaying
		{
			get { return (playing && (loop || Time.unscaledTime < playEnd)) || Time.unscaledTime < oneShotEnd; }
		}

		public void Play()
		{
			playing = true;
			playEnd = Time.unscaledTime + clip.length;
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			lastOneShot = clip;
			oneShotEnd = Math.Max(oneShotEnd, Time.unscaledTime + clip.length);
		}
	}

	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	public sealed class SerializeField : Attribute
	{
	}

	public sealed class HideInInspector : Attribute
	{
	}
}
