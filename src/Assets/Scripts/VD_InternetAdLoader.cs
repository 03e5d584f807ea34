/*
 * Downloads an ad description and two button textures from a platform-specific web folder and
 * exposes them through adInfo. Initialize builds the three URLs and marks the info download as
 * pending. The owner then calls Update every frame: it starts the info request, hands the reply to
 * ReadAdInfoFromInternet and ReadXML, and requests both textures only when the parsed version is
 * new. When the later-finishing texture arrives without error, IsUpdateNeeded turns true and stays
 * true until NotifyUpdateDone. HasToShowAdd reports whether the ad is enabled and both textures
 * are present.
 */
using System;
using UnityEngine;
using System.IO;
using System.Xml;
using System.Globalization;

public class VD_InternetAdLoader
{
		
	VD_ProfileManager profileManager;
	VD_GameWorldManager gameWorldManager;
	
    string infoFilename = "info.xml";
	string idleTextureFilename = "texture_idle.png";
	string pushTextureFilename = "texture_push.png";
	
	/// <summary>
	/// Filled in place by ReadXML and the texture readers; Initialize replaces it with a fresh
	/// instance.
	/// </summary>
	public InternetAdInfo adInfo;
	
	/// <summary>
	/// When true, ReadXML stops on a currentversion that is not newer than the stored one;
	/// Initialize sets it false.
	/// </summary>
	bool hasInfo;
	bool isUpdateNeeded;
	
	string infoURL;
	WWW infoLoader;
	bool isLoadingInfo;
	
	string textureIdleURL;
	WWW idleTextureLoader;
	bool isLoadingIdleTexture;
	
	string texturePushURL;
	WWW pushTextureLoader;
	bool isLoadingPushTexture;
	
	/// <summary>
	/// Counts seconds only while a download is pending; reaching maxTimeout sets hasTimeouted and
	/// clamps the counter there.
	/// </summary>
	float elapsedTimeSinceInitialize;
	float maxTimeout;
	bool hasTimeouted;
	
	/// <summary>
	/// Desktop players and editors get computer/, iPhone gets ios/, Android gets android/, and any
	/// other platform falls back to computer/.
	/// </summary>
	string GetBaseURL()
	{
		string baseURL = "http://www.adserver.example/nihilumbra_ad/";
		
		switch (Application.platform)
		{
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.LinuxPlayer:
				baseURL += "computer/";
			break;
			
			case RuntimePlatform.IPhonePlayer:
				baseURL += "ios/";
			break;
			
			case RuntimePlatform.Android:
				baseURL += "android/";
			break;
			
			
			default:
				baseURL += "computer/";
			break;
		}
		
		return baseURL;
	}
	
	/// <summary>
	/// Must run before Update, which reads the URLs and flags set here; isLoadingInfo starts true
	/// so the info request counts as pending before Update creates it.
	/// </summary>
	public void Initialize(VD_GameWorldManager gwm , VD_ProfileManager pm)
	{
		profileManager = pm;
		gameWorldManager = gwm;
		
        adInfo = new InternetAdInfo();
		hasInfo = false;
		isUpdateNeeded = hasInfo;
	    
		infoURL = GetBaseURL() +  infoFilename;
		textureIdleURL = GetBaseURL() +  idleTextureFilename;
		texturePushURL = GetBaseURL() +  pushTextureFilename;
		
		isLoadingInfo = true;
		isLoadingIdleTexture = false;
		isLoadingPushTexture = false;
		
		maxTimeout = 15.0f;
		hasTimeouted = false;
		elapsedTimeSinceInitialize = 0.0f;
	}
	
	string GetLocalInfoFilePath()
	{
		return Application.persistentDataPath + "/" +  infoFilename;
		
	}
	string GetLocalIdleTextureFilePath()
	{
		return Application.persistentDataPath + "/" +  idleTextureFilename;
		
	}
	string GetLocalPushTextureFilePath()
	{
		return Application.persistentDataPath + "/" +  pushTextureFilename;
		
	}
	
	/// <summary>
	/// The timeout counter in Update advances only while this is true.
	/// </summary>
	public bool IsLoading()
	{
		return isLoadingInfo || isLoadingIdleTexture || isLoadingPushTexture;
	}
	
	public bool HasToShowAdd()
	{
		return adInfo.showAd && adInfo.textureIdle != null && adInfo.texturePush != null;
	}
	
	/// <summary>
	/// Raised by Update when the later texture finishes; the consumer clears it with
	/// NotifyUpdateDone, so each new ad is reported once.
	/// </summary>
	public bool IsUpdateNeeded()
	{
		return isUpdateNeeded;
	}
	public void NotifyUpdateDone()
	{
		isUpdateNeeded = false;
	}
	
	/// <summary>
	/// Copies the text child of each recognised element into adInfo and ignores other elements.
	/// Returns true only when no element was malformed and currentversion set a new version. Values
	/// read before an early stop or an error stay in adInfo even when it returns false.
	/// </summary>
	bool ReadXML(ref XmlTextReader textReader)
	{
		bool errorReading = false;
		bool earlyStop = false;
		bool infoChanged = false;
		// A failed info download skips the loop, so the result is false.
		errorReading = textReader == null || infoLoader.error != null;
		
		while (!earlyStop && !errorReading && textReader.Read())
		{
            #region Read xml file
            
			if (textReader.NodeType == XmlNodeType.Element)
			{
				if (textReader.Name.CompareTo("currentversion") == 0)
				{
					// Moves to the element's content; an empty element such as <currentversion/>
					// yields a non-text node and counts as an error. A non-numeric value makes
					// int.Parse throw.
					textReader.Read();
					if (textReader.NodeType == XmlNodeType.Text)
					{
						int newVersion = int.Parse(textReader.Value);
						// Example: with hasInfo true and stored version 3, a file saying 3 or 2
						// stops here and returns false, so no textures are fetched; a file saying
						// 4 stores 4 and marks the info as changed.
						if (hasInfo && 
						    adInfo.currentVersion >= newVersion) // greater than - same version or older
						{
							earlyStop = true;
						}
						else
						{
							adInfo.currentVersion = newVersion;
							infoChanged = true;
						}
						
					}
					else
					{
						errorReading = true;
					}
				}
				else if (textReader.Name.CompareTo("showad") == 0)
				{
					textReader.Read();
					if (textReader.NodeType == XmlNodeType.Text)
					{
						adInfo.showAd = bool.Parse(textReader.Value);
						// showad false ends reading at once, so later elements are not applied.
						earlyStop = !adInfo.showAd;
					}
					else
					{
						errorReading = true;
					}
				}
				else if (textReader.Name.CompareTo("sizex") == 0)
				{
					textReader.Read();
					if (textReader.NodeType == XmlNodeType.Text)
					{
						adInfo.sizeX = int.Parse(textReader.Value);
					}
					else
					{
						errorReading = true;
					}
				}
				else if (textReader.Name.CompareTo("sizey") == 0)
				{
					textReader.Read();
					if (textReader.NodeType == XmlNodeType.Text)
					{
						adInfo.sizeY = int.Parse(textReader.Value);
					}
					else
					{
						errorReading = true;
					}
				}	
				else if (textReader.Name.CompareTo("positionx") == 0)
				{
					textReader.Read();
					if (textReader.NodeType == XmlNodeType.Text)
					{
						// InvariantCulture makes "0.5" parse as one half even on devices whose
						// locale uses a decimal comma.
						adInfo.positionX = float.Parse(textReader.Value, CultureInfo.InvariantCulture);
					}
					else
					{
						errorReading = true;
					}
				}
				else if (textReader.Name.CompareTo("positiony") == 0)
				{
					textReader.Read();
					if (textReader.NodeType == XmlNodeType.Text)
					{
						adInfo.positionY = float.Parse(textReader.Value, CultureInfo.InvariantCulture);
					}
					else
					{
						errorReading = true;
					}
				}
				else if (textReader.Name.CompareTo("alignment") == 0)
				{
					textReader.Read();
					if (textReader.NodeType == XmlNodeType.Text)
					{
						// The match is case-sensitive and has no default branch, so unrecognised
						// text such as "center" keeps TopLeft.
						HudAlignment hudAlignmentValue = HudAlignment.TopLeft;
						switch(textReader.Value)
						{
							case "Center":
							hudAlignmentValue = HudAlignment.Center;
							break;
							
							case "BottomLeft":
							hudAlignmentValue = HudAlignment.BottomLeft;
							break;
							
							case "BottomRight":
							hudAlignmentValue = HudAlignment.BottomRight;
							break;
							
							case "TopLeft":
							hudAlignmentValue = HudAlignment.TopLeft;
							break;
							
							case "TopRight":
							hudAlignmentValue = HudAlignment.TopRight;
							break;
						}
						adInfo.hudAlignment = hudAlignmentValue;
					}
					else
					{
						errorReading = true;
					}
				}
				else if (textReader.Name.CompareTo("adurl") == 0)
				{
					textReader.Read();
					if (textReader.NodeType == XmlNodeType.Text)
					{
						adInfo.adURL = textReader.Value;
					}
					else
					{
						errorReading = true;
					}
				}

			}
            #endregion
            
		}
		
		textReader.Close();
		return (!errorReading && infoChanged);
	}
	
	void ReadAdInfoFromInternet()
	{
		bool updatedInfoFile = false;
		XmlTextReader textReader = new XmlTextReader(new StringReader(infoLoader.text));
		// A null resolver stops the parser from fetching external resources that the document
		// references.
		textReader.XmlResolver = null;
		updatedInfoFile = ReadXML(ref textReader);
		
		// Both textures are requested together and Update polls them independently.
		if (updatedInfoFile)
		{
			idleTextureLoader = new WWW(textureIdleURL);
       		isLoadingIdleTexture = true;
			pushTextureLoader = new WWW(texturePushURL);
       		isLoadingPushTexture = true;
		}
	}
	
	void ReadIdleTextureFromInternet()
	{
    	adInfo.textureIdle = idleTextureLoader.texture;
	}
	
	void ReadPushTextureFromInternet()
	{
    	adInfo.texturePush = pushTextureLoader.texture;
	}
	
	public void Update()
	{
		//Initializing download
		if (infoLoader == null && Time.frameCount >= 4)
		{
			infoLoader = new WWW (infoURL);
		}
		
		//DOWNLOADING INFO
		if (isLoadingInfo && infoLoader != null && infoLoader.isDone)
   		{
			isLoadingInfo = false;
			if (infoLoader.error == null)
			{
				ReadAdInfoFromInternet();
				
			}
			else
			{
				Debug.Log(infoLoader.error);
			}
		}
		
		if (isLoadingIdleTexture && idleTextureLoader.isDone)
   		{
			isLoadingIdleTexture = false;
			if (idleTextureLoader.error == null)
			{
            	ReadIdleTextureFromInternet();
				
				// Only the later of the two textures raises the flag. Example: idle finishes while
				// push is pending, giving false; push then finishes with isLoadingIdleTexture
				// already false, giving true. If both finish in the same frame, the push branch
				// runs second and sets true.
				isUpdateNeeded = !isLoadingPushTexture;
			}
			else
			{
				Debug.Log(idleTextureLoader.error);
			}
		}
		
		if (isLoadingPushTexture && pushTextureLoader.isDone)
   		{
			isLoadingPushTexture = false;
			if (pushTextureLoader.error == null)
			{
            	ReadPushTextureFromInternet();
				
				isUpdateNeeded = !isLoadingIdleTexture;
			}
			else
			{
				Debug.Log(pushTextureLoader.error);
			}
		}
		
		// Frames of one second or longer are left out, so a single long stall does not use up the
		// 15-second limit.
		if (IsLoading() && maxTimeout > 0 && Time.deltaTime < 1.0f)
		{
			elapsedTimeSinceInitialize += Time.deltaTime;
			if (elapsedTimeSinceInitialize >= maxTimeout)
			{
				hasTimeouted = true;
				elapsedTimeSinceInitialize = maxTimeout;
			}
		}
		
	}
	
	private bool HasTimeouted()
	{
  		return hasTimeouted;
	}
}
