/*
 * Central audio service reached through the static Instance. Awake loads every clip under
 * Resources/Sounds into a name-keyed dictionary. Play calls accept a clip only if a clip of the
 * same name was loaded, and they play the stored clip. One-shot sounds share one source and the
 * main loop uses another, while loops given a postfix each get their own child GameObject with an
 * AudioSource. Update counts down delayed loops and starts them when the delay runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour
{
	public static SoundPlayer Instance;
	private bool isSoundMuted;
	public AudioSource oneShotSoundsSource, loopSoundSource;
	public AudioSource[] sources;
	private float delayedLoopPlay;
	private float delayedPlay;
	private AudioClip delayedLoopClip;
	private AudioClip delayedClip;
	private bool canStop;

	private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
	private SortedList<string, GameObject> loopObjectsList = new SortedList<string, GameObject>();

	private void Awake()
	{
		Instance = this;

		GetAllSounds();
	}
	private void Start()
	{
		

	}
	private void Update()
	{
		// Counts down a pending delayed loop. canStop marks it as pending, and StopLoopSound
		// without a postfix clears it before it fires.
		if ((delayedLoopPlay > 0f) && canStop)
		{
			delayedLoopPlay -= Time.deltaTime;

			if (delayedLoopPlay <= 0f)
			{
				delayedLoopPlay = 0f;
				PlayLoopSound(delayedLoopClip);
			}
		}
	}
	private void GetAllSounds()
	{
		Object[] objs = Resources.LoadAll("Sounds");
		if (objs.Length > 0)
		{
			foreach (Object o in objs)
			{
				// Every asset under Resources/Sounds must be an AudioClip with a unique name, or
				// the cast or Dictionary.Add throws.
				AudioClip clip = (AudioClip)o;
				sounds.Add(clip.name, clip);
			}
		}
		else
		{
			Debug.LogWarning("Can't find sounds in dir _assets/Resources/Sounds_!");
		}
	}
	public void PlaySound(AudioClip clip)
	{
		if (clip)
		{
			if (sounds.ContainsKey(clip.name))
			{
				// A new one-shot is dropped, not queued, while the previous one-shot is still
				// playing.
				if (!oneShotSoundsSource.isPlaying)
				{
					oneShotSoundsSource.PlayOneShot(sounds[clip.name]);
				}
			}
			else
			{
				Debug.LogWarning("Can't find audioclip with name : " + clip.name);
			}
		}
		else
		{
			Debug.LogWarning("Audioclip not attached to script");
		}
	}
	/// <summary>
	/// Play loop sound
	/// </summary>
	/// <param name="clip"> loop audio clip</param>
	/// <param name="delay">if != 0 loop sound will be playd after delay secs</param>
	/// <param name="postfix">if not empty, create new gameobject for playing loop sound</param>
	public void PlayLoopSound(AudioClip clip, float delay = 0, string postfix = "")
	{
		if (clip)
		{
			if (sounds.ContainsKey(clip.name))
			{
				if (delay == 0f)
				{
					if (postfix == string.Empty)
					{

						// A main loop that is already playing is left as it is, so a second call
						// neither restarts nor replaces it.
						if (!loopSoundSource.isPlaying)
						{
							loopSoundSource.clip = sounds[clip.name];
							loopSoundSource.loop = true;
							loopSoundSource.Play();
						}
					}
					else
					{
						CreateLoopObject(clip, postfix);
					}

				}
				else
				{
					delayedLoopPlay = delay;
					delayedLoopClip = clip;
					canStop = true;
				}
			}
			else
			{
				Debug.LogWarning("Can't find audioclip with name : " + clip.name);
			}
		}
		else
		{
			Debug.LogWarning("Audioclip not attached to script");
		}
	}

	private void CreateLoopObject(AudioClip clip, string postfix)
	{
		GameObject o = new GameObject();
		o.transform.parent = transform;
		o.AddComponent<AudioSource>();
		o.name = "LoopSoundObject_" + postfix;
		o.audio.clip = sounds[clip.name];
		o.audio.loop = true;
		o.audio.Play();
		// SortedList.Add throws on an existing key, so each postfix can own only one loop object
		// until StopLoopSound removes it.
		loopObjectsList.Add(postfix, o);
	}

	public void StopLoopSound(string postfix = "")
	{
		if (postfix == string.Empty)
		{
			loopSoundSource.Stop();
			loopSoundSource.loop = false;
			loopSoundSource.clip = null;
			// Also cancels any delayed loop still waiting in Update.
			StopDelayedSound();
		}
		else
		{
			if (loopObjectsList.ContainsKey(postfix))
			{
				Destroy(loopObjectsList[postfix].gameObject);
				loopObjectsList.Remove(postfix);
			}
		}
	}

	private void StopDelayedSound()
	{
		if (canStop)
		{
			canStop = false;
			delayedLoopPlay = 0;
			delayedLoopClip = null;
		}
	}

	public void MuteSounds(bool flag)
	{
		foreach (AudioSource s in sources)
		{
			s.mute = flag;
		}
	}

	public void SetLoopPitch(float value)
	{
		loopSoundSource.pitch = value;
	}

	public void SetLoopVolume(float value)
	{
		loopSoundSource.volume = value;
		if (loopObjectsList.Count > 0)
		{
			foreach (GameObject o in loopObjectsList.Values)
			{
				o.audio.volume = value;
			}
		}

	}
}
