/*
 * Plays background music on one source and short effects on a pool of 16 AudioSources built in
 * Awake. Music on or off is applied as volume 1 or 0 from MyGlobalValue.music, and playback itself
 * keeps running. The level clear and level failed tunes swap the background source's clip and play
 * it once. StartStopSounds puts the looping background clip back. The effect methods use the first
 * idle pooled source and return its index, or -1.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private AudioSource[] sources;
	private static GameObject sGameObj;
	public AudioSource bgMusic;
	public AudioSource butterflySpreadWithClick;
	public AudioClip bgMusicClip;
  	public AudioClip levelFailedClip;
    public AudioClip levelClearClip;
	public AudioClip spreadShorterWithClick;
	public AudioClip spreadShorterWithOutClick;

	void Start()
	{
		// Settings are loaded before the first volume is chosen, so a player who turned music off
		// starts muted.
		MyGlobalValue.LoadSettings ();
		if(bgMusic != null)
		{
			if (MyGlobalValue.music)
			{
				bgMusic.volume = 1f;
			}
			else
			{
				bgMusic.volume = 0f;
			}
			bgMusic.Play();
			bgMusic.loop=true;
		}
	}

	void Awake()
	{
		sGameObj = gameObject;
		// Sixteen sources allow sixteen effects at once. A request made while all of them are
		// playing returns -1 and plays nothing.
		sources = new AudioSource[16];
		for (int i = 0; i < sources.Length; i++)
		{
			sources[i] = (AudioSource)sGameObj.AddComponent(typeof(AudioSource));
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}
	
	public void StartStopSounds()
	{
		if(bgMusic != null)
		{	
			if (MyGlobalValue.music)
			{
				bgMusic.volume = 1f;
			}	
			else
			{
				bgMusic.volume = 0f;
			}
			// A level clear or failed tune may have replaced the clip; the background clip goes back.
			bgMusic.clip=bgMusicClip;
			bgMusic.Play();
			bgMusic.loop=true;
		}
	}

	public void PlayButtreflySoundWithClick()
	{
		if (MyGlobalValue.sound)
		{
			// The index PlayClip returns is dropped here.
			PlayClip();
		}
	}

	public int PlayButtreflySoundWithoutClick()
	{
		if (MyGlobalValue.sound)
		{
						Debug.Log ("MyGlobalValue.sound   :  " + MyGlobalValue.sound);
						// The scan starts at index 0, so the lowest idle source is used. For
						// example, with sources 0 and 1 busy, the clip goes to source 2 and 2 is
						// returned.
						for (int i=0; i<sources.Length; i++) {
								AudioSource source = sources [i];
								if (!source.isPlaying) {

										source.volume = 0.5f;
										source.clip = this.spreadShorterWithOutClick;
										source.Play ();
				
										return i;
								}

						}
				}
		return -1;
	}
	/// <summary>
	/// PlayClip does not check MyGlobalValue.sound itself, so calling it directly plays even when
	/// effects are turned off.
	/// </summary>
	public int PlayClip()
	{

		for (int i=0; i<sources.Length; i++)
		{
			AudioSource source = sources[i];
			if (!source.isPlaying)
			{
				
				source.volume = 0.5f;
				source.clip = this.spreadShorterWithClick;
				source.Play();
                return i;
				
			}
		}
	    return -1;
		
	}

    public void PlayLevelClearSound()
    {
        Debug.Log("PlayLevelclearSound");

   
        if (bgMusic != null)
        {
            // Loop is turned off after Play, so this tune plays once and the source then stays
            // silent until StartStopSounds restores the background clip.
            bgMusic.clip=levelClearClip;
            if (MyGlobalValue.music)
            {
                bgMusic.volume = 1f;
            }
            else
            {
                bgMusic.volume = 0f;
            }
            bgMusic.Play();
            bgMusic.loop = false;
        }
    }

    public void PlayLevelFailedSound()
    {
        Debug.Log("PlayLevelFailedSound");
     
        if (bgMusic != null)
        {
            bgMusic.clip = levelFailedClip;
            if (MyGlobalValue.music)
            {
                bgMusic.volume = 1f;
            }
            else
            {
                bgMusic.volume = 0f;
            }
            bgMusic.Play();
            bgMusic.loop = false;
        }
    }

}
