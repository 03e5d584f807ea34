using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class VD_TextManager : VD_Manager
{
	public static VD_TextManager Instance;

	// The default language of the game
	public Language defaultLanguage;

	// The language currently selected by the user
	private Language selectedLanguage;

	// The game world manager instance
	private VD_GameWorldManager gameWorldManager;
	
	// The different packs of text
	private Dictionary<string, VD_TextPack> textPacks;

    // Has the Internet language been unlocked
    private bool hasUnlockedInternetLanguage;

    // The collection of font resources for the language that is being used
    private VD_FontResources currentFontResources;

    // The prefab holding the Font resources for the language that is being used
    private UnityEngine.Object fontResourcesPrefab;

    // The size factor applied to each of the languages
    // INCREASE IF A LANGUAGE SEEMS TOO SMALL
    public float fontSizeFactorEnglish = 1.0f;
    public float fontSizeFactorSpanish = 1.0f;
    public float fontSizeFactorFrench = 1.0f;
    public float fontSizeFactorItalian = 1.0f;
    public float fontSizeFactorGerman = 1.0f;
    public float fontSizeFactorCatalan = 1.0f;
    /// <summary>
    /// Russian is scaled three times larger than the other languages by default.
    /// </summary>
    public float fontSizeFactorRussian = 3.0f;
    public float fontSizeFactorInternet = 1.0f;
    public float fontSizeFactorPolish = 1.0f;
    public float fontSizeFactorKorean = 1.0f;
    public float fontSizeFactorJapanese = 1.0f;
    public float fontSizeFactorChinese = 1.0f;
    public float fontSizeFactorGalician = 1.0f;

    void Awake()
    {
		// Every new instance overwrites the static reference, so the last object to wake is the
		// one used.
		Instance = this;
    }



    public override void Initialize()
    {
		base.Initialize();

		gameWorldManager = VD_GameWorldManager.Instance;

        // The Japanese version starts in Japanese
        if (gameWorldManager.isJapaneseVersion)
        {
            defaultLanguage = Language.Japanese;
        }


        // The dictionary must exist before SetSelectedLanguage, which iterates it.
        textPacks = new Dictionary<string, VD_TextPack>();

        // By default the Internet language is off
        SetHasUnlockedInternetLanguage(false);

        // First, load language
        LoadLanguageResources(defaultLanguage);
		
		SetSelectedLanguage(defaultLanguage);
    }
	
	// This method copies the text, material, font and transform of one TextMesh to another

	public void CloneTextMeshes(TextMesh textMeshOriginal, ref TextMesh textMeshCopy)
	{
		// Clears the text before copying it, so the mesh is rebuilt even when the text is
		// unchanged.
		textMeshCopy.text = string.Empty;
		textMeshCopy.text = textMeshOriginal.text;
		textMeshCopy.GetComponent<Renderer>().material.color = textMeshOriginal.GetComponent<Renderer>().material.color;
		textMeshCopy.GetComponent<Renderer>().material = textMeshOriginal.GetComponent<Renderer>().material;

		textMeshCopy.font = textMeshOriginal.font;
		textMeshCopy.fontSize = textMeshOriginal.fontSize;
		textMeshCopy.characterSize = textMeshOriginal.characterSize;

		textMeshCopy.transform.localScale = textMeshOriginal.transform.localScale;
		textMeshCopy.transform.localPosition = textMeshOriginal.transform.localPosition;
	}

    // This method returns the size factor assign to a specific language
    public float GetLanguageSizeFactor(Language language)
    {
        switch (language)
        {
            case Language.Catalan:
                return fontSizeFactorCatalan;
            case Language.English:
                return fontSizeFactorEnglish;
            case Language.French:
                return fontSizeFactorFrench;
            case Language.German:
                return fontSizeFactorGerman;
            case Language.Internet:
                return fontSizeFactorInternet;
            case Language.Italian:
                return fontSizeFactorItalian;
            case Language.Russian:
                return fontSizeFactorRussian;
            case Language.Spanish:
                return fontSizeFactorSpanish;
            case Language.Polish:
                return fontSizeFactorPolish;
            case Language.Korean:
                return fontSizeFactorKorean;
            case Language.Japanese:
                return fontSizeFactorJapanese;
            case Language.Chinese:
                return fontSizeFactorChinese;
            case Language.Galician:
                return fontSizeFactorGalician;
            // Any language without its own factor uses the English factor.
            default:
                return fontSizeFactorEnglish;
        }
    }

    // This method returns the size factor of the currently selected language
    public float GetSelectedLanguageSizeFactor()
    {
        return GetLanguageSizeFactor(selectedLanguage);
    }

    // This method returns the name of the prefab file that needs to be loaded according to the selected language
    private string GetFontResourcesPrefabName(Language language)
    {
        switch (language)
        {
            case Language.Catalan:
                return "FontResourcesStandard";
            case Language.English:
                return "FontResourcesStandard";
            case Language.French:
                return "FontResourcesStandard";
            case Language.German:
                return "FontResourcesStandard";
            case Language.Internet:
                return "FontResourcesStandard";
            case Language.Italian:
                return "FontResourcesStandard";
            case Language.Russian:
                return "FontResourcesRussian";
            case Language.Spanish:
                return "FontResourcesStandard";
            case Language.Polish:
                return "FontResourcesPolish";
            case Language.Korean:
                return "FontResourcesKorean";
            case Language.Japanese:
                return "FontResourcesJapanese";
            case Language.Chinese:
                return "FontResourcesChinese";
            case Language.Galician:
                return "FontResourcesStandard";
            default:
                return "FontResourcesStandard";
        }
    }

	// This method loads the prefab for a give language and instantiates it
	private void LoadLanguageResources(Language language)
	{
        // First destroy the current instance of fonts
        if (currentFontResources != null)
        {
            DestroyImmediate(currentFontResources);
            Resources.UnloadAsset(fontResourcesPrefab);
        }

        // Force garbage collector to clear up the memory
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // Load the new prefab
		fontResourcesPrefab = Resources.Load(GetFontResourcesPrefabName(language));
        // If a language has no prefab of its own, the standard font resources are used.
        if (fontResourcesPrefab == null)
        {
            fontResourcesPrefab = Resources.Load("FontResourcesStandard");
        }

		UnityEngine.Object fontResourcesUnknown = Instantiate(fontResourcesPrefab, Vector3.zero, Quaternion.identity);
		GameObject fontResourcesObject = (GameObject)fontResourcesUnknown;

		currentFontResources = fontResourcesObject.GetComponent<VD_FontResources>();
        DestroyImmediate(fontResourcesUnknown);

        DontDestroyOnLoad(currentFontResources);
	}

	// This function selects the current language
	public void SetSelectedLanguage(Language language)
	{
        // The Internet language is refused unless it has been unlocked or the game world manager
        // is in debugging mode. In debug mode it can be selected while still locked, and then no
        // TriedInternetLanguage event is raised.
        if (language == Language.Internet && !hasUnlockedInternetLanguage && !gameWorldManager.debugging)
        {
            return;
        }

        if (language == Language.Internet && hasUnlockedInternetLanguage)
        {
            gameWorldManager.SetGameEventHappened(GameEvent.TriedInternetLanguage);
        }

        // First load languages resources
        if (selectedLanguage != language)
        {
            LoadLanguageResources(language);
        }

        // We must unload all the old language voices
		foreach (KeyValuePair<string, VD_TextPack> item in textPacks)
		{
			item.Value.UnloadVoices(selectedLanguage);
		}

		selectedLanguage = language;

		foreach (KeyValuePair<string, VD_TextPack> item in textPacks)
		{
			item.Value.LoadVoices(selectedLanguage);
		}
	}


	// This method returns the selected language
	public Language GetSelectedLanguage()
	{
		return selectedLanguage;
	}

    // This method returns the selected language's font
    public Font GetSelectedLanguageFont()
    {
        return currentFontResources.NormalFont;
    }

    // This method returns the font material for the selected language
    public Material GetSelectedLanguageFontMaterial()
    {
        return currentFontResources.NormalMaterial;
    }

    // This method returns the font texture for the selected language
    public Texture GetSelectedLanguageFontTexture()
    {
        return currentFontResources.NormalTexture;
    }

    // This method sets if the player unlocked the Internet language
    public void SetHasUnlockedInternetLanguage(bool isUnlocked)
    {
        hasUnlockedInternetLanguage = isUnlocked;
    }

    // This method returns true if the player has unlocked the Internet language, otherwise false
    public bool HasUnlockedInternetLanguage()
    {
        return hasUnlockedInternetLanguage;
    }

    public string GetSelectedLanguageVoicesPrefix()
	{
        // The "jp-" prefix is used only when Japanese is selected in the Japanese version.
        // Japanese selected elsewhere uses unprefixed voice files.
        if (selectedLanguage == Language.Japanese && gameWorldManager.isJapaneseVersion)
        {
            return "jp-";
        }

		return string.Empty;
	}

    public string GetSelectedLanguageVoicesFolder()
    {
        if (selectedLanguage == Language.Japanese && gameWorldManager.isJapaneseVersion)
        {
            return "VoicesJapanese/";
        }
        else if (selectedLanguage != Language.Internet)
        {
            return "Voices/";
        }

        return "ERROR";
    }
	
	// This method loads a specific text pack
	public void LoadTextPack(string textPackID)
	{
		TextAsset textResources;

		if (gameWorldManager.isJapaneseVersion)
		{
			// The Japanese version reads its texts from a separate resource file.
			textResources = (TextAsset) Resources.Load("textdata_japanese");
		}
		else
		{
			textResources = (TextAsset) Resources.Load("textdata");
		}
		
		
		if (textResources == null)
		{
			print ("TextManager - Could not find resource textdata.xml");
			return;
		}
		
		XmlTextReader reader = new XmlTextReader (new StringReader(textResources.text));
		// A null resolver keeps the reader from fetching external DTDs or entities while parsing
		// the embedded text.
		reader.XmlResolver = null;
		
		bool packFound = false;
		bool textIDOk = false;
		bool maxSizeOk = false;
		bool textOk = false;
		string textID = string.Empty;
		int maxSize = 0;
		Language l = Language.Error;
		string textContent = string.Empty;
		
		bool exit = false;
		
		while (reader.Read())
		{
			if(reader.NodeType == XmlNodeType.Element && reader.Name.ToString().CompareTo("TextPack") == 0)
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element && reader.Name.ToString().CompareTo("TextPackID") == 0)
					{
						while (reader.Read())
						{
							if (reader.NodeType == XmlNodeType.Text && reader.Value.ToString().CompareTo(textPackID) == 0)
							{
								packFound = true;
								exit = false;
								
								// There is a new text pack to load
								if (!textPacks.ContainsKey(textPackID))
								{
									textPacks[textPackID] = new VD_TextPack();
									textPacks[textPackID].Initialize(textPackID, this, gameWorldManager);
								}
								
								// The XML must list TextPackID, then its Text entries. Each Text
								// must give TextID, maxSize and then the language elements, in
								// that order. Reading stops at the next TextPackID element. If the
								// pack's TextID is missing, the previous textID value is reused.
								while (reader.Read() && ! exit)
								{
									if (reader.NodeType == XmlNodeType.Element && reader.Name.ToString().CompareTo("Text") == 0)
									{
										textIDOk = false;
										while (reader.Read() && ! textIDOk)
										{
											if (reader.NodeType == XmlNodeType.Element && reader.Name.ToString().CompareTo("TextID") == 0)
											{
												while (reader.Read() && ! textIDOk)
												{
													if (reader.NodeType == XmlNodeType.Text)
													{
														textID = reader.Value.ToString();
														textIDOk = true;
													}
												}
											}
										}
										
										maxSizeOk = false;
										while (reader.Read() && ! maxSizeOk)
										{
											if (reader.NodeType == XmlNodeType.Element && reader.Name.ToString().CompareTo("maxSize") == 0)
											{
												while (reader.Read() && ! maxSizeOk)
												{
													if (reader.NodeType == XmlNodeType.Text)
													{
														// int.Parse throws on an empty or non-integer
														// maxSize, which ends the whole pack load.
														maxSize = int.Parse(reader.Value.ToString());
														maxSizeOk = true;
														textPacks[textPackID].SetTextMaxSize(textID, maxSize);
													}
												}
											}
										}
										
										textOk = false;
										while (reader.Read() && ! textOk)
										{
											if (reader.NodeType == XmlNodeType.Element)
											{
												// Element names that are not a known language map to
												// Language.Error and are skipped. Only the first
												// text node inside a language element is stored.
												l = GetLanguageFromString(reader.Name.ToString());
												
												if (l != Language.Error)
												{
													textContent = string.Empty;
													
													// Now get the language text
													textContent = string.Empty;
													
													bool contentOk = false;
													while (reader.Read() && ! contentOk)
													{
														if (reader.NodeType == XmlNodeType.Text)
														{
															contentOk	= true;
															textContent = reader.Value.ToString();
															textPacks[textPackID].SetText(textID, l, AddReturnCharacters(textContent));
														}
													}
												}
											}
											
											if (reader.NodeType == XmlNodeType.EndElement && reader.Name.ToString().CompareTo("Text") == 0)
											{
												textOk = true;
											}
										}
									}
									
									if (reader.NodeType == XmlNodeType.Element && reader.Name.ToString().CompareTo("TextPackID") == 0)
									{
										exit = true;
									}
								}
							}
						}
					}
				}
			}
		}
		
		// Voices are loaded only when the requested pack ID was found in the XML.
		if (packFound)
		{
			LoadVoices(textPackID, GetSelectedLanguage());
		}
	}
	
	// This method loads the voices of a specific text pack
	private void LoadVoices(string textPackID, Language language)
	{
		textPacks[textPackID].LoadVoices(language);
	}
	
	// Add retur characters to text created by the translation
	private string AddReturnCharacters(string initialString)
	{
		// Every '/' becomes a line break, so "Press/Start" is shown on two lines. A literal slash
		// cannot appear in translated text.
		initialString = initialString.Replace('/', '\n');
		
		return initialString;
	}


	// Converts a string to its corresponding language
	protected Language GetLanguageFromString(string language)
	{
		// The German element name in the XML is "Deutsch", not "German". Matching is ordinal and
		// case-sensitive.
		if (language.CompareTo("Spanish") == 0)
		{
			return Language.Spanish;
		}
		else if (language.CompareTo("English") == 0)
		{
			return Language.English;
		}
		else if (language.CompareTo("Catalan") == 0)
		{
			return Language.Catalan;
		}
		else if (language.CompareTo("Deutsch") == 0)
		{
			return Language.German;
		}
		else if (language.CompareTo("French") == 0)
		{
			return Language.French;
		}
		else if (language.CompareTo("Internet") == 0)
		{
			return Language.Internet;
		}
		else if (language.CompareTo("Italian") == 0)
		{
			return Language.Italian;
		}
		else if (language.CompareTo("Russian") == 0)
		{
			return Language.Russian;
		}
        else if (language.CompareTo("Polish") == 0)
        {
            return Language.Polish;
        }
        else if (language.CompareTo("Korean") == 0)
        {
            return Language.Korean;
        }
        else if (language.CompareTo("Chinese") == 0)
        {
            return Language.Chinese;
        }
        else if (language.CompareTo("Galician") == 0)
        {
            return Language.Galician;
        }
        else if (language.CompareTo("Japanese") == 0)
        {
            return Language.Japanese;
        }
		else
		{
			return Language.Error;
		}
	}
	
	
	// Update is called once per frame
	public void Update ()
	{
		// Nothing runs until the base manager sets canStartUpdating.
		if (! canStartUpdating)
		{
			return;
		}

	}
	
	// This method unloads all text packs except for the Menu
	public void UnLoadAllTextPacksExceptMenu()
	{
        List<string> keysToRemove = new List<string>();

		foreach (KeyValuePair<string, VD_TextPack> item in textPacks)
		{
            keysToRemove.Add (item.Key);
		}

		for(int i = 0; i < keysToRemove.Count; i++)
		{
            if (keysToRemove[i] != "Menu")
            {
                UnLoadTextPack(keysToRemove[i]);
            }
		}
	}
	
	// This method unloads a specific text pack
	public void UnLoadTextPack(string textPackID)
	{
		if (textPacks.ContainsKey(textPackID))
		{
            textPacks[textPackID].UnloadVoices();
            textPacks.Remove(textPackID);
		}
	}
	
	// This method return a specific text
	public VD_Text GetText(string textPackID, string textID)
	{
		// These two pack IDs share the Menu pack's texts, so lookups for them are redirected to
		// "Menu".
		if (textPackID == "SelectLevel" || textPackID == "Achievements")
		{
			textPackID = "Menu";
		}

		if (textPacks.ContainsKey(textPackID))
		{
			return textPacks[textPackID].GetText(textID);
		}
		else
		{
			Debug.Log ("TextManager - Text pack " + textPackID + " not loaded ");
			// Callers receive null when the pack is not loaded and must check for it.
			return null;
		}
	}

    public int GetNumberOfTextInPack(string textPackID)
    {
        if (textPacks.ContainsKey(textPackID))
        {
            return textPacks[textPackID].GetNumberOfTextsInPack();
        }

        // Returns 0 for a pack that is not loaded, the same as for a pack with no texts.
        return 0;
    }

    public VD_Text GetText(string textPackID, int textIndex)
    {
        if (textPacks.ContainsKey(textPackID))
        {
            return textPacks[textPackID].GetText(textIndex);
        }

        // Returns null for a pack that is not loaded.
        return null;
    }

	protected string GetDocumentPath(string filename)
	{
		// Joins the platform's persistent data folder and the file name with "/", for example
		// "<persistentDataPath>/save.dat".
		return Application.persistentDataPath + "/" + filename;
	}
	
}
