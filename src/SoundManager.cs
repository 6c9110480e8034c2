/*
 * Plays named music and sound clips through reusable audio sources. RALLARIASound wraps one
 * AudioSource and loads its clip from Resources by name, using the music or sound folder.
 * SoundManager keeps one RALLARIASound per name in a Hashtable and instantiates soundTemplate the
 * first time a name plays. Later plays reuse that source and move it for the positional overload.
 * Mute follows the APIConsts flags each time a sound plays, while EnableSound changes mute on
 * cached sounds right away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class RALLARIASound
{
    #region private Member
    private AudioClip       clip;
    private AudioSource     player;
    private enmSoundType    soundType;
    private bool            loop;

    private String          name = String.Empty;
    #endregion
    #region public methods
    /// <summary>
    /// The clip is not loaded here; LoadSound must run before PlaySound to give the source a clip.
    /// </summary>
    public RALLARIASound(AudioSource player, String name, enmSoundType type, bool loop)
    {
        this.player = player;
        this.name = name;
        this.soundType = type;
        this.loop = loop;
    }
    #endregion
    #region Properties
    public AudioClip Clip
    {
        get { return clip; }
        set { clip = value; }
    }

    public AudioSource Player
    {
        get { return player; }
        set { player = value; }
    }

    public String Name
    {
        get { return name; }
        set { name = value; }
    }

    public enmSoundType SoundType
    {
        get { return soundType; }
        set { soundType = value; }
    }

    public bool Loop
    {
        get { return loop; }
        set { loop = value; }
    }

    public void PlaySound()
    {
		// Mute state is re-read from the APIConsts flags on every play, so a toggle takes effect
		// at the next play. A flag value of FALSE means off. Music volume is reset to 0.8 each time,
		// replacing any SetVolume value.
		if (SoundType == enmSoundType.MUSIC) {
			Player.volume = 0.8f;
			if (APIConsts.musicEnabled == APIConsts.FALSE)
				Player.mute = true;
			else
				Player.mute = false;
		} else {
			if (APIConsts.soundEnabled == APIConsts.FALSE) {
                Player.mute = true;
            }
            else {
				Player.mute = false;
			}
		}

        Player.loop = loop;
        Player.Play();
    }

    public void StopSound()
    {
        this.player.Stop();
    }

    public bool LoadSound()
    {
        // Returns false only for a type other than MUSIC or SOUND. A missing resource is logged
        // but still returns true, leaving the source with a null clip.
        if (SoundType == enmSoundType.MUSIC)
            Clip = (AudioClip)Resources.Load(APIConsts.MUSIC_DIR + name, typeof(AudioClip));
        else if (SoundType == enmSoundType.SOUND)
        {
            Clip = (AudioClip)Resources.Load(APIConsts.SOUND_DIR + name, typeof(AudioClip));
        }
        else
            return false;
        if (Clip == null)
        {
            Debug.Log("Could not load Sound:" + name);
        }

        player.clip = clip;
        return true;
    }

    public void SetVolume(float volume)
    {
        Player.volume = volume;
    }
    #endregion
}

/// <summary>
/// Caches one RALLARIASound per name. The first play instantiates soundTemplate under this object and
/// loads the clip; later plays reuse that source.
/// </summary>
public class SoundManager : MonoBehaviour
{

	public GameObject	soundTemplate;

	/// <summary>
	/// Maps sound name to RALLARIASound. Start replaces the table, so anything cached before Start
	/// runs is lost.
	/// </summary>
	private Hashtable	rallariaSounds = new Hashtable();

	// Use this for initialization
	void Start()
	{
		rallariaSounds = new Hashtable();
	}

	// Update is called once per frame
	void Update()
	{
		
	}
	
	public	void	PlaySoundWithDelay(string soundName, float delayTime, enmSoundType soundType, bool isLoop = false) {
		StartCoroutine(PlaySound(soundName, delayTime, soundType, isLoop));
	}
	
	private	IEnumerator PlaySound(string soundName, float delayTime, enmSoundType soundType, bool isLoop = false) {
		yield return new WaitForSeconds(delayTime);
		 
		// Uses the overload without a position, so the sound plays wherever its source already is.
		PlaySound(soundName, soundType, isLoop);
	}
	
	public void PlayOneShoot(AudioClip clip, Vector3 pos)
	{
		// Spawns a separate source that is destroyed after the clip's length. A null clip throws
		// on clip.length after playback starts.
		if (APIConsts.soundEnabled == APIConsts.TRUE) {
			GameObject gO = GameObject.Instantiate (soundTemplate)as GameObject;
			gO.transform.parent   = transform;
			gO.transform.position = pos;
			
			AudioSource player = gO.GetComponent<AudioSource>();
			player.clip = clip;
			player.maxDistance = 200;
			player.Play();
			Destroy(gO, clip.length);
		}
	}

	public void PlaySound(string soundName, enmSoundType soundType, bool isLoop = false)
	{
		// A cached entry keeps the type and loop setting from its first play, so a different
		// isLoop here is ignored.
		if (rallariaSounds.ContainsKey(soundName))
		{
			RALLARIASound rallariaSound = (RALLARIASound)rallariaSounds[soundName];
			rallariaSound.PlaySound();
		}
		else
		{
			GameObject gO = GameObject.Instantiate(soundTemplate) as GameObject;
			gO.transform.parent   = transform;

			AudioSource player = gO.GetComponent<AudioSource>();
			RALLARIASound    rallariaSound  = new RALLARIASound(player, soundName, soundType, isLoop);
			rallariaSound.LoadSound();
			rallariaSound.PlaySound();
			// Added only after playing, so a failure in loading or playing leaves the name
			// uncached and the next call instantiates again.
			rallariaSounds.Add(soundName, rallariaSound);
		}
	}

	public void PlaySound(string soundName, enmSoundType soundType, Vector3 pos, bool isLoop = false)
	{
		if (rallariaSounds.ContainsKey(soundName))
		{
			RALLARIASound rallariaSound = (RALLARIASound)rallariaSounds[soundName];
			// Each name has one shared source, so replaying at a new position moves and restarts
			// it instead of layering a second copy.
			rallariaSound.Player.transform.position   = pos;
			rallariaSound.PlaySound();
		}
		else
		{
			GameObject gO = GameObject.Instantiate(soundTemplate) as GameObject;
			gO.transform.parent   = transform;
			
			AudioSource player = gO.GetComponent<AudioSource>();
			RALLARIASound    rallariaSound  = new RALLARIASound(player, soundName, soundType, isLoop);
			rallariaSound.LoadSound();
			rallariaSound.Player.transform.position   = pos;
			rallariaSound.PlaySound();
			rallariaSounds.Add(soundName, rallariaSound);
		}
	}


	public void StopSound(String soundName)
	{
		// The Hashtable indexer returns null for a missing key, so unknown names are ignored.
		RALLARIASound    rallariaSound = (RALLARIASound)rallariaSounds[soundName];
		if (rallariaSound != null)
			rallariaSound.StopSound();
	}

	public	void	StopSounds(enmSoundType type)
	{
		foreach (DictionaryEntry entry in rallariaSounds) {
			RALLARIASound rallariaSound = (RALLARIASound)entry.Value;
			if (rallariaSound.SoundType == type)
				{
					rallariaSound.StopSound();
				}
		}

	}

	public void EnableSound(enmSoundType type, bool enable)
	{

		foreach (DictionaryEntry entry in rallariaSounds) {
			RALLARIASound rallariaSound = (RALLARIASound)entry.Value;
			if (rallariaSound.SoundType == type) {
				// Lasts only until that sound's next PlaySound, which sets mute again from the
				// APIConsts flags.
				rallariaSound.Player.mute = !enable;
				
			}
		}
	}

	public void SetSoundVolume(String soundName, float volume)
	{
		// Does nothing for a name that has not been played yet.
		if (rallariaSounds.ContainsKey(soundName))
		{
			RALLARIASound rallariaSound = (RALLARIASound)rallariaSounds[soundName];
			rallariaSound.SetVolume(volume);
		}
	}


}
