/*
 * Holds a pack's texts by id, creating each VD_Text on first use when its maximum size or a
 * translation is set. Initialize must run first, since it creates the dictionary. Loading voices
 * builds a prefab path from the text manager's selected-language folder and prefix. Each found
 * prefab is instantiated through the game world manager, and its VD_AudioComponent is attached to
 * the matching text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VD_TextPack
{
	public string textPackID;
	
	/// <summary>
	/// Maps each text id to its VD_Text; it stays null until Initialize runs.
	/// </summary>
	private Dictionary<string, VD_Text> text;
	private VD_TextManager textManager;
	private VD_GameWorldManager gameWorldManager;
	
	public VD_TextPack ()
	{
		
	}
	
	public void Initialize (string id, VD_TextManager tm, VD_GameWorldManager am)
	{
		textPackID	= id;
		text		= new Dictionary<string, VD_Text>();
		textManager	= tm;
		gameWorldManager	= am;
	}
	
	public void SetTextMaxSize(string textId, int maxSize)
	{
		// Creating the entry here lets a maximum size be set before any translation exists.
		if (! text.ContainsKey(textId))
		{
			text[textId]	= new VD_Text();
			text[textId].Initialize(textId, textManager, gameWorldManager);
		}
		
		text[textId].maxSize = maxSize;	
	}

	public int GetNumberOfTextsInPack()
	{
		return text.Count;
	}
	
	public int GetTextMaxSize(string textId)
	{
		// An unknown id throws KeyNotFoundException instead of returning a default.
		return text[textId].maxSize;	
	}
	
	public void SetText(string textId, Language language, string t)
	{
		// Same lazy creation as SetTextMaxSize, so either call may come first for a given id.
		if (! text.ContainsKey(textId))
		{
			text[textId]	= new VD_Text();
			text[textId].Initialize(textId, textManager, gameWorldManager);
		}
		
		text[textId].SetTranslation(language, t);
	}
	
	private void LoadVoice(string textId, Language language)
	{
		UnityEngine.Object audioSourceComponentUnknown = null;
		UnityEngine.Object audioGameObjectUnknown = null;

		audioSourceComponentUnknown = Resources.Load(GetVoicePrefabName(textPackID, textId, language));
		
		// If no prefab exists at that path, the text gets no voice for this language and nothing
		// is reported.
		if (audioSourceComponentUnknown != null)
		{
			 audioGameObjectUnknown = gameWorldManager.CreateGameObject(audioSourceComponentUnknown, Vector3.zero, Quaternion.identity);

			if (audioGameObjectUnknown != null)
			{
				GameObject audioSourceGameObject = (GameObject)audioGameObjectUnknown;
				VD_AudioComponent audioComponent	= audioSourceGameObject.GetComponent<VD_AudioComponent>();
	
				text[textId].SetVoice(language, audioComponent);
	
				// Keeps the voice object alive across scene loads.
				UnityEngine.Object.DontDestroyOnLoad (audioSourceGameObject);
			}
		}
	}
	
	// Unloads all voices for this text pack
	public void UnloadVoices()
	{
		foreach (KeyValuePair<string, VD_Text> item in text)
		{
			item.Value.UnloadAllVoices();
		}
	}
	
	// Unloads all voices of a given language for this text pack
	public void UnloadVoices(Language language)
	{
		foreach (KeyValuePair<string, VD_Text> item in text)
		{
			item.Value.UnloadVoice(language);
		}
	}
	
	// This method loads all the voices of a text pack of a given language
	public void  LoadVoices (Language language)
	{
		foreach (KeyValuePair<string, VD_Text> item in text)
		{
			LoadVoice(item.Key, language);
		}
	}

	private string GetVoicePrefabName(string textPackID, string textId, Language language)
	{
        if (language != Language.Internet)
        {
            // For example, folder "Voices/EN/", pack "intro", prefix "en_" and text "3" give
            // "Voices/EN/intro/en_intro-3-PREFAB".
            return textManager.GetSelectedLanguageVoicesFolder() + textPackID + "/" + textManager.GetSelectedLanguageVoicesPrefix() + textPackID + "-" + textId + "-PREFAB";
        }

        // Language.Internet gets this fixed name instead of a built path.
        return "ERROR";
	}
	
	public VD_Text GetText(string textId)
	{
		if (text.ContainsKey(textId))
		{
			return text[textId];
		}
		else
		{
			// The caller must handle the null returned here.
			Debug.Log ("TextManager - Text " + textId + " not found at text pack " + textPackID);
			return null;
		}
	}

    public VD_Text GetText(int textIndex)
    {
        int count = 0;

        // Positions follow the dictionary's enumeration order, and a negative or too-large index
        // returns null.
        foreach (KeyValuePair<string, VD_Text> item in text)
        {
            if (count == textIndex)
            {
                return item.Value;
            }

            count++;
        }

        return null;
    }
}
