using System.Collections.Generic;
using UnityEngine;

// One text of a text pack: its translation and its voice in each language
public class VD_Text
{
	public int maxSize;

	private VD_TextManager textManager;
	private Dictionary<Language, string> translations = new Dictionary<Language, string>();
	private Dictionary<Language, VD_AudioComponent> voices = new Dictionary<Language, VD_AudioComponent>();

	public void Initialize(string id, VD_TextManager textManager, VD_GameWorldManager gameWorldManager)
	{
		this.textManager = textManager;
	}

	public void SetTranslation(Language language, string text)
	{
		translations[language] = text;
	}

	// The text in the selected language; one not translated into it reads in the game's default language
	public string GetText()
	{
		string text;
		if (translations.TryGetValue(textManager.GetSelectedLanguage(), out text) || translations.TryGetValue(textManager.defaultLanguage, out text))
		{
			return text;
		}
		return "ERROR";
	}

	public void SetVoice(Language language, VD_AudioComponent audio)
	{
		voices[language] = audio;
	}

	// The voice in the selected language, null when it has none
	public VD_AudioComponent GetVoice()
	{
		VD_AudioComponent voice;
		voices.TryGetValue(textManager.GetSelectedLanguage(), out voice);
		return voice;
	}

	// The voice's object (kept across scenes) goes with it
	public void UnloadVoice(Language language)
	{
		VD_AudioComponent voice;
		if (voices.TryGetValue(language, out voice))
		{
			if (voice != null)
			{
				Object.Destroy(voice.gameObject);
			}
			voices.Remove(language);
		}
	}

	public void UnloadAllVoices()
	{
		foreach (Language language in new List<Language>(voices.Keys))
		{
			UnloadVoice(language);
		}
	}
}
