using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays sounds by clip name. Only clips loaded from Resources/Sounds in Awake can play; any other
/// clip is refused with a warning.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour {

	public static SoundPlayer Instance;
	
	public AudioSource oneShotSoundsSource;
	public AudioSource loopSoundSource;
	
	public AudioSource [] sources;

	//Dictionary for sounds, where key - name of the sound, value - refrence to the sound clip
	private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
	
	//Dictionary for instantiating game objects with looping sounds
	private SortedList<string, GameObject> loopObjectsList = new SortedList<string, GameObject>();
	
	private bool isSoundMuted;
	private float delayedLoopPlay;
	private float delayedPlay;
	
	private AudioClip delayedLoopClip;
	private AudioClip delayedClip;
	
	private bool canStop;
	
	void Awake()
	{
		// Each Awake overwrites Instance, so the last awakened player is the one used.
		Instance = this;
		GetAllSounds();
	}
	
	void Start()
	{
	}
	
	void Update ()
	{
		// A pending delayed loop counts down only while canStop is set. StopLoopSound with no
		// postfix clears it.
		if (delayedLoopPlay > 0 && canStop)
		{
			delayedLoopPlay -= Time.deltaTime;
			if (delayedLoopPlay <= 0 )
			{
				delayedLoopPlay = 0;
				// The postfix is not stored with the delayed clip, so a delayed loop always plays
				// on the shared loop source.
				PlayLoopSound(delayedLoopClip);
			}
		}
	}
				
	/// <summary>
	/// Get all sounds from Resources and put in 
	/// dictionary sounds for all there playing by name.
	/// </summary>
	void GetAllSounds()
	{
		// Every asset in Sounds is cast to AudioClip and keyed by name. A non-audio asset makes
		// the cast throw, and a repeated name makes Add throw.
		Object[] availableSounds = Resources.LoadAll("Sounds");
		
		if ( availableSounds.Length > 0 )
		{
			foreach ( Object sound in availableSounds )
			{
				AudioClip audioClip = (AudioClip) sound;
				sounds.Add ( audioClip.name, audioClip );
			}
		}
		else
		{
			Debug.LogWarning("Can't find sounds in dir _assets/Resources/Sounds_!");
		}
	}
	
	
	
	//Play one shot sound
	/// <summary>
	/// Plays one shot sound.
	/// </summary>
	/// <param name="clip"></param>
	public void PlaySound(AudioClip clip)
	{
		if (clip)
		{
			// The dictionary is checked by name only; the clip passed in is the one played.
			if (sounds.ContainsKey(clip.name))
			{
				CreateOneShotObject(clip, clip.name);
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
	
	void CreateOneShotObject(AudioClip clip, string postfix)
	{
		// Each one-shot gets its own object, destroyed after the clip's length, so overlapping
		// sounds don't cut each other off.
		GameObject newObject = new GameObject();
		newObject.transform.parent = transform;
		AudioSource newSource = newObject.AddComponent<AudioSource>();
		newObject.name = "OneShotObject_" + postfix;
		newSource.PlayOneShot(clip);
		Destroy(newObject, clip.length);
	}
	
	//Play looping sounds (for example: footsteps, running sound, etc.)
	//You **shouldn't** play sound with the same name repeatedly if you want the same 
	//sound playing at the same time (for example: footstep sound played each time player moves on different surfaces)
	
	// sample of usage: 
	// PlayLoopSound(soundFootstepGrass, 0, "player");
	// PlayLoopSound(soundFootstepGlass, 0, "enemy");
	//Now you have sounds of player footsteps on grass and enemy footsteps on glass.
	
	// To manage this sounds independently we have to use postfix string. For example: StopLoopSound("player") will stop only footstep of player
	/// <summary>
	/// Plays a looping sound.
	/// </summary>
	/// <param name="clip">Name of the clip.</param>
	/// <param name="delay">Delay.</param>
	public void PlayLoopSound(AudioClip clip, float delay = 0, string postfix = "")
	{
		if (clip)
		{
			if (sounds.ContainsKey(clip.name))
			{
				// Only a delay of exactly 0 plays at once. A negative delay is stored but never
				// counts down, so it never plays.
				if (delay == 0)
				{
					if (postfix == string.Empty)
					{
						// If the shared source is already playing, the new clip is ignored; stop
						// it first to switch clips.
						if (!loopSoundSource.isPlaying)
						{
							loopSoundSource.clip = sounds[clip.name];
							loopSoundSource.loop = true;
							loopSoundSource.Play();
						}
					}
					else // if there are postfix
					{
						//we need to instantiate new GameObject for playing more than one sound of the same loop clip
						CreateLoopObject(clip, postfix);
					}
				}
				else
				{
					// Only one delayed clip is kept; a later call replaces the earlier one.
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
	
	//instantiate new audiosource object for playing sounds of the same loop clips
	void CreateLoopObject(AudioClip clip, string postfix)
	{
		// A postfix that is already playing is stopped first, so the new clip takes its place.
		StopLoopSound(postfix);
		GameObject newObject = new GameObject();
		newObject.transform.parent = transform;
		newObject.AddComponent<AudioSource>();
		newObject.name = "LoopSoundObject_" + postfix;
		
		newObject.GetComponent<AudioSource>().clip = sounds[clip.name];
		newObject.GetComponent<AudioSource>().loop = true;
		newObject.GetComponent<AudioSource>().Play();
		loopObjectsList.Add(postfix, newObject);
	}
	
	//Stop loop sound until there are other sound playing (for example: player standing, running, driving, etc.)
	
	// to work correctly you need to use unique postfix for playing similar sounds of different objects. 
	/// <summary>
	/// Stops the loop sound.
	/// </summary>
	/// <param name="postfix">Postfix for key to destroy object of sound in dictionary.</param>
	public void StopLoopSound(string postfix = "")
	{
		if (postfix == string.Empty)
		{
			// An empty postfix stops the shared loop and cancels any pending delayed loop. Named
			// loops keep playing.
			loopSoundSource.Stop();
			loopSoundSource.loop = false;
			loopSoundSource.clip = null;
			StopDelayedSound();
		}
		else
		{
			if (loopObjectsList.ContainsKey(postfix))
			{
				// An unknown postfix does nothing.
				Destroy(loopObjectsList[postfix].gameObject);
				loopObjectsList.Remove(postfix);
			}
		}
	}
	
	void StopDelayedSound()
	{
		if (canStop)
		{
			canStop = false;
			delayedLoopPlay = 0;
			delayedLoopClip = null;
		}
	}
	
	//flag - boolean flag for mute or unmute all sound for app
	public void MuteSounds(bool flag)
	{
		// Only the sources listed in the sources array are muted. Objects created at runtime for
		// one-shots and named loops are not in it.
		foreach ( AudioSource s in sources)
		{
			s.mute = flag;
		}
	}
	
	/// <summary>
	/// Sets the pitch of loop sound.
	/// </summary>
	/// <param name="value">Pitch value. 1 - normal pitch, 2 - one octave up</param>
	public void SetLoopPitch(float value)
	{
		// Pitch applies to the shared loop source only, not to named loops.
		loopSoundSource.pitch = value;
	}
	
	/// <summary>
	/// Sets the volume of loop sound.
	/// </summary>
	/// <param name="value">Volume value. 0 - quiet , 1 - loudest</param>
	public void SetLoopVolume(float value)
	{
		loopSoundSource.volume = value;
		
		// Volume applies to the shared loop source and to every named loop.
		if (loopObjectsList.Count > 0)
		{
			foreach (GameObject o in loopObjectsList.Values)
			{
				o.GetComponent<AudioSource>().volume = value;
			}
		}
	}
	
}
