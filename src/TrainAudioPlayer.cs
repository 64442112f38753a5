using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays sounds by clip name. One-shots share oneShotSoundsSource, and loops use the shared loop
/// source or named objects.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class TrainAudioPlayer : MonoBehaviour {

	public static TrainAudioPlayer Instance;
	
	public AudioSource oneShotSoundsSource;
	public AudioSource loopSoundSource;
	
	public AudioSource [] sources;

	//Dictionary for sounds, where key - name of the sound, value - refrence to the sound clip
	private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
	
	//Dictionary for instantiating game objects with looping sounds
	private SortedList<string, GameObject> loopObjectsList = new SortedList<string, GameObject>();
	
	private float delayedLoopPlay;
	
	private AudioClip delayedLoopClip;
	private AudioClip delayedClip;
	
	private bool canStop;
	
	void Awake()
	{
		// Each Awake overwrites Instance; the last awakened player wins.
		Instance = this;
		GetAllSounds();
	}
	
	void Start()
	{
	}
	
	void Update ()
	{
		// Counts down only while canStop is set; StopLoopSound with no postfix cancels it.
		if (delayedLoopPlay > 0 && canStop)
		{
			delayedLoopPlay -= Time.deltaTime;
			if (delayedLoopPlay <= 0 )
			{
				delayedLoopPlay = 0;
				// The delayed clip always goes to the shared loop source, because no postfix is
				// kept.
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
		// Every asset in Sounds must be an AudioClip with a unique name, or the cast or Add
		// throws.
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
			if (sounds.ContainsKey(clip.name))
			{
				// One-shots share one source and play the loaded clip with that name, so they
				// follow that source's volume and mute.
				oneShotSoundsSource.PlayOneShot( sounds[clip.name]);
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
				// Only a delay of exactly 0 plays now; a negative delay never counts down.
				if (delay == 0)
				{
					if (postfix == string.Empty)
					{
						// A clip already playing on the shared source blocks the new one until it
						// is stopped.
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
					// One pending delayed clip at a time; a new call replaces it.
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
		// Also cancels a pending delayed loop; named loops are untouched.
		loopSoundSource.Stop();
		loopSoundSource.loop = false;
		loopSoundSource.clip = null;
		StopDelayedSound();
	}
	else
	{
		if (loopObjectsList.ContainsKey(postfix))
		{
			// Does nothing for an unknown postfix.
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
	// Affects only the sources array, not objects created at runtime.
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
	// Affects the shared loop source only.
	loopSoundSource.pitch = value;
}

/// <summary>
/// Sets the volume of loop sound.
/// </summary>
/// <param name="value">Volume value. 0 - quiet , 1 - loudest</param>
public void SetLoopVolume(float value)
{
	loopSoundSource.volume = value;
	
	// Also sets every named loop to the same volume.
	if (loopObjectsList.Count > 0)
	{
		foreach (GameObject o in loopObjectsList.Values)
		{
			o.GetComponent<AudioSource>().volume = value;
		}
	}
}

}
