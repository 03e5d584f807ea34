using UnityEngine;

public class VD_AudioManager : VD_Manager
{
	public static VD_AudioManager Instance;

	void Awake()
	{
		Instance = this;
	}

	override public void Initialize()
	{
		base.Initialize();
		throw new System.NotImplementedException();
	}

	override public void StartUpdating()
	{
		base.StartUpdating();
		throw new System.NotImplementedException();
	}

	// Songs

	public void PlaySong(string song, bool b)
	{
		throw new System.NotImplementedException();
	}

	public void PlayCurrentSong()
	{
		throw new System.NotImplementedException();
	}

	public void RestartSong()
	{
		throw new System.NotImplementedException();
	}

	public void PauseSong()
	{
		throw new System.NotImplementedException();
	}

	public bool IsSongPaused()
	{
		throw new System.NotImplementedException();
	}

	public void FadeOutSong()
	{
		throw new System.NotImplementedException();
	}

	public void SetNewSongs(bool b)
	{
		throw new System.NotImplementedException();
	}

	// Fx and voices

	public void PlayFx(string name, GameObject go, bool ignorePosition = false, bool loop = false)
	{
		throw new System.NotImplementedException();
	}

	public void StopFx(string name, GameObject go, bool ignorePosition = false)
	{
		throw new System.NotImplementedException();
	}

	public void PlayVoice(string name, GameObject go, bool b)
	{
		throw new System.NotImplementedException();
	}

	public void StopVoice(string name, GameObject go)
	{
		throw new System.NotImplementedException();
	}

	public void StopAllVoiceAndFx()
	{
		throw new System.NotImplementedException();
	}

	// Volumes

	public float GetSongVolume()
	{
		throw new System.NotImplementedException();
	}

	public void SetSongVolume(float v)
	{
		throw new System.NotImplementedException();
	}

	public float GetFXVolume()
	{
		throw new System.NotImplementedException();
	}

	public void SetFXVolume(float v)
	{
		throw new System.NotImplementedException();
	}

	public float GetVoiceVolume()
	{
		throw new System.NotImplementedException();
	}

	public void SetVoiceVolume(float v)
	{
		throw new System.NotImplementedException();
	}
}
