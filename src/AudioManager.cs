/*
 * A lazily created singleton that plays sound effects and music through two audio sources on the
 * main camera. Initialize must run before any other call, because every other method uses those
 * sources.
 */
using UnityEngine;

public class AudioManager
{
	private static AudioManager instance;

	//	Components.
	AudioSource sfxAudioSource;
	AudioSource musicAudioSource;
	
	AudioManager()
	{

	}

	public static AudioManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new AudioManager();
			}

			return instance;
		}
	}

	//	Initializes the audio sources.
	public void Initialize()
	{
		// The first AudioSource on the MainCamera object is used for effects and the second for
		// music, so that object needs at least two.
		sfxAudioSource = GameObject.Find ("MainCamera").GetComponents <AudioSource>() [0];
		musicAudioSource = GameObject.Find ("MainCamera").GetComponents <AudioSource>() [1];
		
		sfxAudioSource.volume = 1f;
		musicAudioSource.volume = 0.6f;
	}
	
	public void PlaySFX(AudioClip clip, float volumeScale = 1f)
	{
		sfxAudioSource.PlayOneShot(clip, volumeScale);
	}
	
	public void SetSFXVolume(float volume)
	{
		sfxAudioSource.volume = volume;
	}

	public void PlayMusic(AudioClip clip, bool loop = true)
	{
		musicAudioSource.clip = clip;
		musicAudioSource.loop = loop;
		musicAudioSource.Play();
		
		// Starting a track also clears any earlier mute.
		UnMuteMusic();
	}
	
	public void SetMusicVolume(float volume)
	{
		musicAudioSource.volume = volume;
	}
	
	public void SetMusicPitch(float pitch)
	{
		musicAudioSource.pitch = pitch;
	}
	
	public void MuteMusic()
	{
		musicAudioSource.mute = true;
	}
	
	public void UnMuteMusic()
	{
		musicAudioSource.mute = false;
	}
}
