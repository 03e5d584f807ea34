using System.Collections.Generic;
using UnityEngine;

// The game's sound: one song at a time (from the new or the old set), FX and voices played by name on a game object.
// There is no sound device here: the manager keeps what plays, where and how loud, as it would hand it to Unity's audio.
public class VD_AudioManager : VD_Manager
{
	public static VD_AudioManager Instance;

	// seconds a song takes to fade out
	public float songFadeOutTime = 1f;

	public class PlayingSound
	{
		public string name;
		public GameObject source;
		public bool loop;
		public bool isVoice;
		// 2D: heard the same wherever the object is
		public bool ignorePosition;
		public int startFrame;
	}

	private float songVolume = 1f;
	private float fxVolume = 1f;
	private float voiceVolume = 1f;
	private bool newSongs = true;
	private string currentSong;
	private bool songLoop;
	private bool songPlaying;
	private bool songPaused;
	private float songFade = 1f;
	private bool songFadingOut;
	private List<PlayingSound> sounds = new List<PlayingSound>();

	void Awake()
	{
		Instance = this;
	}

	override public void Initialize()
	{
		base.Initialize();
		sounds.Clear();
		currentSong = null;
		songPlaying = false;
		songPaused = false;
	}

	void Update()
	{
		if (songFadingOut)
		{
			// unscaledDeltaTime keeps the fade going while Time.timeScale is 0. With
			// songFadeOutTime 1, songFade goes from 1 to 0 in one second.
			songFade -= Time.unscaledDeltaTime / songFadeOutTime;
			if (songFade <= 0f)
			{
				songFade = 0f;
				songFadingOut = false;
				songPlaying = false;
			}
		}
		// sounds on destroyed objects end with them; with no clips here, a sound that does not loop lasts its frame
		sounds.RemoveAll(s => s.source == null || (!s.loop && s.startFrame < Time.frameCount));
	}

	// Plays a song of the current set; the song that is playing already goes on
	public void PlaySong(string song, bool loop)
	{
		if (string.IsNullOrEmpty(song))
		{
			return;
		}
		// The same song already playing is left alone. A song that is fading out restarts at full
		// volume.
		if (song == currentSong && songPlaying && !songFadingOut)
		{
			return;
		}
		currentSong = song;
		songLoop = loop;
		RestartSong();
	}

	public void PlayCurrentSong()
	{
		// Does nothing until a song has been set.
		if (currentSong != null)
		{
			songPlaying = true;
			songPaused = false;
			songFadingOut = false;
			songFade = 1f;
		}
	}

	public void RestartSong()
	{
		PlayCurrentSong();
	}

	public void PauseSong()
	{
		// Pausing does not stop a fade-out. PlayCurrentSong is what clears the pause.
		songPaused = true;
	}

	public bool IsSongPaused()
	{
		return songPaused;
	}

	public void FadeOutSong()
	{
		// Only a playing song fades. Update clears songPlaying when songFade reaches 0.
		if (songPlaying)
		{
			songFadingOut = true;
		}
	}

	// Which set the songs are played from: the new songs or the old ones
	public void SetNewSongs(bool b)
	{
		newSongs = b;
	}

	public bool GetNewSongs()
	{
		return newSongs;
	}

	public void PlayFx(string name, GameObject go, bool ignorePosition = false, bool loop = false)
	{
		Play(name, go, ignorePosition, loop, false);
	}

	public void StopFx(string name, GameObject go, bool ignorePosition = false)
	{
		// ignorePosition plays no part in matching. Only the name, the object and the fx/voice
		// kind do.
		Stop(name, go, false);
	}

	public void PlayVoice(string name, GameObject go, bool ignorePosition)
	{
		Play(name, go, ignorePosition, false, true);
	}

	public void StopVoice(string name, GameObject go)
	{
		Stop(name, go, true);
	}

	public void StopAllVoiceAndFx()
	{
		sounds.Clear();
	}

	// A sound already playing on that object starts again
	void Play(string name, GameObject go, bool ignorePosition, bool loop, bool isVoice)
	{
		// Stopping first keeps at most one entry per name, object and kind.
		Stop(name, go, isVoice);
		PlayingSound sound = new PlayingSound();
		sound.name = name;
		sound.source = go;
		sound.loop = loop;
		sound.isVoice = isVoice;
		sound.ignorePosition = ignorePosition;
		// Update drops a non-looping sound on any frame after this one.
		sound.startFrame = Time.frameCount;
		sounds.Add(sound);
	}

	void Stop(string name, GameObject go, bool isVoice)
	{
		sounds.RemoveAll(s => s.name == name && s.source == go && s.isVoice == isVoice);
	}

	public bool IsPlaying(string name, GameObject go)
	{
		// Matches FX and voices alike.
		return sounds.Exists(s => s.name == name && s.source == go);
	}

	public List<PlayingSound> GetPlayingSounds()
	{
		// This is the live list, not a copy. Changing it changes what counts as playing.
		return sounds;
	}

	public float GetSongVolume()
	{
		return songVolume;
	}

	public void SetSongVolume(float v)
	{
		songVolume = Mathf.Clamp01(v);
	}

	public float GetFXVolume()
	{
		return fxVolume;
	}

	public void SetFXVolume(float v)
	{
		fxVolume = Mathf.Clamp01(v);
	}

	public float GetVoiceVolume()
	{
		return voiceVolume;
	}

	public void SetVoiceVolume(float v)
	{
		voiceVolume = Mathf.Clamp01(v);
	}
}
