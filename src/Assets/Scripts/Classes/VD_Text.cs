using UnityEngine;

public class VD_Text
{
	public int maxSize;

	public void Initialize(string id, VD_TextManager textManager, VD_GameWorldManager gameWorldManager)
	{
		throw new System.NotImplementedException();
	}

	public void SetTranslation(Language language, string text)
	{
		throw new System.NotImplementedException();
	}

	public string GetText()
	{
		throw new System.NotImplementedException();
	}

	public void SetVoice(Language language, VD_AudioComponent audio)
	{
		throw new System.NotImplementedException();
	}

	public VD_AudioComponent GetVoice()
	{
		throw new System.NotImplementedException();
	}

	public void UnloadVoice(Language language)
	{
		throw new System.NotImplementedException();
	}

	public void UnloadAllVoices()
	{
		throw new System.NotImplementedException();
	}
}
