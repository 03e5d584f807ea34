/*
 * A text-only menu button that carries a child "NewContent" marker and can be blocked, meaning
 * greyed out and not touchable. Initialize caches the world and text managers and the marker, so
 * it must run before OnAddedToHudManager. Each time the button joins the HUD, OnAddedToHudManager
 * places the marker using per-language offsets. It then uses world-manager queries, chosen by
 * Button, to decide whether the marker shows and whether the button is blocked. While blocked, the
 * touch and select overrides skip the base highlight and instead apply BlockedColor once.
 * UpdateText and ChangeToCurrentLanguageFont also paint BlockedColor.
 */
using UnityEngine;

public class VD_HudMenuButtonOnlyTextWithNewContent : VD_HudMenuButtonOnlyText
{

	/// <summary>
	/// Found by name in Initialize, so the button needs a direct child called "NewContent"; only
	/// its Renderer is toggled, never its active state.
	/// </summary>
	private GameObject mNewContent;
	
	private VD_GameWorldManager mWorldManager;
	
	private VD_TextManager mTextManager;

	// New content possitions.
	public float newContentDisplacementEnglish = 0;
	public float newContentDisplacementSpanish = 0;
	public float newContentDisplacementCatalan = 0;
	public float newContentDisplacementItalian = 0;
	public float newContentDisplacementFrench = 0;
	public float newContentDisplacementGerman = 0;
	public float newContentDisplacementRussian = 0;
	public float newContentDisplacementInternet = 0;
	public float newContentDisplacementKorean = 0;
	public float newContentDisplacementChinese = 0;
	public float newContentDisplacementJapanese = 0;
	public float newContentDisplacementPolish = 0;
	public float newContentDisplacementGalician = 0;
	

	/// <summary>
	/// Selects which world-state rule OnAddedToHudManager uses for blocking and the marker.
	/// </summary>
	public enum ButtonType
	{
		MINIGAME = 0,
		SETTINGS
	}
	public ButtonType Button;

	/// <summary>
	/// When true, touch and select highlighting is suppressed and the text is tinted BlockedColor.
	/// </summary>
	private bool mBlocked = false;
	/// <summary>
	/// Set true once the blocked style has been applied, or when the button is not blocked, so
	/// SetBlockedText runs at most once per blocked period.
	/// </summary>
	private bool mHasBlocked = false;
	public Color BlockedColor = new Color(0.22f, 0.22f, 0.22f,1);
	
	/// <summary>
	/// Local y of the text mesh, captured in Initialize.
	/// </summary>
	protected float initialTextDisplacement;
	
	
	public override void Initialize ()
	{
		base.Initialize();
		
		mWorldManager = VD_GameWorldManager.Instance;
		mNewContent = transform.FindChild("NewContent").gameObject;
		mTextManager = VD_TextManager.Instance;
		
		initialTextDisplacement = textMesh.transform.localPosition.y;

	}
	
	/// <summary>
	/// Returns the marker's x offset for the selected language; a language not listed falls back to
	/// the English value.
	/// </summary>
	private float GetNewContentDisplacement()
	{
		switch(mTextManager.GetSelectedLanguage())
		{
		case Language.Catalan:
			return newContentDisplacementCatalan;

		case Language.English:
			return newContentDisplacementEnglish;
			
		case Language.French:
			return newContentDisplacementFrench;
			
		case Language.German:
			return newContentDisplacementGerman;
			
		case Language.Internet:
			return newContentDisplacementInternet;
			
		case Language.Italian:
			return newContentDisplacementItalian;
			
		case Language.Russian:
			return newContentDisplacementRussian;
			
		case Language.Spanish:
			return newContentDisplacementSpanish;
		
		case Language.Polish:
			return newContentDisplacementPolish;

		case Language.Korean:
			return newContentDisplacementKorean;

		case Language.Japanese:
			return newContentDisplacementJapanese;

		case Language.Chinese:
			return newContentDisplacementChinese;
		
		case Language.Galician:
			return newContentDisplacementGalician;
		
		default:
			return newContentDisplacementEnglish;
		}
	}
	
	// Añadido para tratar el async.
	override public void SetTouched(bool touched)
	{
		// Blocked buttons never show a touched highlight; the first call after blocking only greys
		// the text.
		if(mBlocked==false)
		{
			base.SetTouched(touched);
		}
		else
		{
			if(mHasBlocked == false)
			{
				mHasBlocked = true;
				SetBlockedText();		
			}
		}
	}
	
	// Añadido para tratar el async.
	override public void SetSelected(bool selected)
	{
		if(mBlocked==false)
		{
			base.SetSelected(selected);		
		}
		else
		{
			if(mHasBlocked == false)
			{
				mHasBlocked = true;
				SetBlockedText();	
			}
		}
	}
	
	/// <summary>
	/// The blocked branch rebuilds the text itself so it can apply BlockedColor instead of the
	/// normal colours.
	/// </summary>
	override public void UpdateText()
	{
		if(mBlocked==false)
		{
			base.UpdateText();
		}
		else
		{
			// Text rendering if blocked.
			if(doNotLoadText == false)
			{
				if(useCustomTextPack == false)
				{
					// Without a custom pack, text is looked up under the current scene name, so
					// the same textID can differ per scene.
					textToWrite = textManager.GetText(Application.loadedLevelName,textID);
				}
				else
				{
					textToWrite = textManager.GetText(textPackID,textID);
				}
				
				textMesh.font = textManager.GetSelectedLanguageFont();
				
				textMesh.GetComponent<Renderer>().material = textMesh.font.material;
				textMesh.characterSize = textManager.GetSelectedLanguageSizeFactor();
				
				textMesh.GetComponent<Renderer>().material.color = BlockedColor;
				
				ChangeToCurrentLanguageFont();
				
				// A missing text entry shows "ERROR" instead of leaving stale text.
				if(textToWrite!=null)
					SetText( textToWrite.GetText() );
				else
					SetText( "ERROR" );
					
				// The mesh size changes with the new text, so the HUD hit quad is recomputed to
				// match.
				meshDimensions = CalculateMeshDimensions();
				RecalculateHudQuad();
			}
		}
	}
	
	private void SetBlockedText()
	{
		textMesh.font = textManager.GetSelectedLanguageFont();		
		textMesh.GetComponent<Renderer>().material = textManager.GetSelectedLanguageFontMaterial();
		textMesh.GetComponent<Renderer>().material.color = BlockedColor;
		// Reassigns the font material and, because mBlocked is true here, applies BlockedColor
		// again.
		ChangeToCurrentLanguageFont();		
	}
	
	override protected void ChangeToCurrentLanguageFont()
	{
		textMesh.font = textManager.GetSelectedLanguageFont();
		
		textMesh.GetComponent<Renderer>().material = textMesh.font.material;
		textMesh.characterSize = textManager.GetSelectedLanguageSizeFactor();
		
		// Colour priority is blocked, then touched, then not active.
		if (mBlocked) {
			textMesh.GetComponent<Renderer> ().material.color = BlockedColor;
		} else if (isTouched) {
			textMesh.GetComponent<Renderer> ().material.color = colorWhenActive;
		} else {
			textMesh.GetComponent<Renderer> ().material.color = colorWhenNotActive;
		}
	}
	
	/// <summary>
	/// Marker y offset: 0 for Polish, Japanese, Korean and Russian, 3 for every other language.
	/// </summary>
	private float GetNewContentDisplacementY()
	{
		switch(mTextManager.GetSelectedLanguage())
		{
			case Language.Polish:
				return 0;

			case Language.Japanese:
				return 0;

			case Language.Korean:
				return 0;

			case Language.Russian:
				return 0;

			default:
				return 3;
		}
	}
	
	override public void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		// Only x and y change; z keeps the marker's authored depth.
		mNewContent.transform.localPosition = new Vector3(GetNewContentDisplacement(),
		                                                  GetNewContentDisplacementY(),
														  mNewContent.transform.localPosition.z);
		
		// Update enabled state of new static in button
		switch(Button)
		{
		case ButtonType.MINIGAME:
			// For example, 2 unlocked minigames outside the demo unblocks the button. The marker
			// shows only if some of them are unviewed.
			if(mWorldManager.GetUnlockedMinigameCount() > 0 && mWorldManager.isDemo == false)
			{
				if(mWorldManager.GetUnviewedMinigameCount() > 0)
					mNewContent.GetComponent<Renderer>().enabled = true;
				else
					mNewContent.GetComponent<Renderer>().enabled = false;
				
				mBlocked = false;
				// Marking the style as already applied stops the blocked path from running on an
				// unblocked button.
				mHasBlocked = true;
				isTouchable = true;
			}
			else
			{
				// Clearing mHasBlocked lets the next SetTouched or SetSelected grey the text.
				mHasBlocked = false;
				mBlocked = true;
				isTouchable = false;
				mNewContent.GetComponent<Renderer>().enabled = false;
			}
			break;
		case ButtonType.SETTINGS:
			// The marker shows if the internet language is unlocked but not yet tried, or if old
			// songs are unlocked and UnviewedSettingsHappened reports HasViewedOldSongs. Settings
			// is never blocked.
			if((mWorldManager.EventHappened(GameEvent.UnlockedInternetLanguage) &&
				mWorldManager.EventHappened(GameEvent.TriedInternetLanguage) == false)||
				(mWorldManager.GetUnlockedOldSongs() && 
				 mWorldManager.UnviewedSettingsHappened(SettingsUnviewedElements.HasViewedOldSongs)))
					mNewContent.GetComponent<Renderer>().enabled = true;
			else
				mNewContent.GetComponent<Renderer>().enabled = false;
			
			mBlocked = false;
			mHasBlocked = true;
			isTouchable = true;
			break;
		}
	}
	
	override public void OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();
		// Hides the marker so it does not stay visible after the button leaves the HUD.
		mNewContent.GetComponent<Renderer>().enabled = false;
	}
}
