/*
 * Menu button that opens language selection, picking the menu or pause variant by the current
 * mode, and while in the HUD shows a LanguageFlag element whose mesh matches the selected
 * language.
 */
using UnityEngine;

public class VD_HudSelectLanguageButton : VD_HudMenuButtonWithText
{
	public Mesh englishFlag;
	public Mesh catalanFlag;
	public Mesh chineseFlag;
	public Mesh frenchFlag;
	public Mesh germanFlag;
	public Mesh internetFlag;
	public Mesh italianFlag;
	public Mesh japaneseFlag;
	public Mesh koreanFlag;
	public Mesh polishFlag;
	public Mesh russianFlag;
	public Mesh spanishFlag;
	public Mesh galicianFlag;
	
	public override void Initialize ()
	{
		base.Initialize ();
	}
	
	public override void OnAddedToHudManager ()
	{
		base.OnAddedToHudManager();
		// LanguageFlag is added with this button and removed again in OnRemovedFromHudManager, so
		// the two appear together.
		hudManager.AddHudElement("LanguageFlag");
		Mesh mesh = null;
		// A language with no case here, or an unassigned flag field, leaves mesh null, and the
		// flag's sharedMesh is then set to null.
		switch(textManager.GetSelectedLanguage())
		{
		
		case Language.English:
			mesh = englishFlag;
			break;
		case Language.Catalan:
			mesh = catalanFlag;
			break;
		case Language.Chinese:
			mesh = chineseFlag;
			break;
		case Language.Galician:
			mesh = galicianFlag;
			break;
		case Language.French:
			mesh = frenchFlag;
			break;
		case Language.German:
			mesh = germanFlag;
			break;
		case Language.Internet:
			mesh = internetFlag;
			break;
		case Language.Italian:
			mesh = italianFlag;
			break;
		case Language.Japanese:
			mesh = japaneseFlag;
			break;
		case Language.Korean:
			mesh = koreanFlag;
			break;
		case Language.Polish:
			mesh = polishFlag;
			break;
		case Language.Russian:
			mesh = russianFlag;
			break;
		case Language.Spanish:
			mesh = spanishFlag;
			break;
		default:
			break;
		}
		hudManager.GetHudElement("LanguageFlag").GetComponent<MeshFilter>().sharedMesh = mesh;
	}
	
	public override void OnRemovedFromHudManager ()
	{
		base.OnRemovedFromHudManager();
		hudManager.RemoveHudElement("LanguageFlag");
	}
	
	/// <summary>
	/// Replaces the parent's effects without calling base, so gameStateWhenPressed is unused; touch
	/// highlight, press sound and the state switch are handled here.
	/// </summary>
	public override void ApplyHudElementEffects ()
	{
		SetTouched(isElementActivated());
		
		if(isElementPressDown())
		{
			PlaySound();
		}
			
		if(isElementPressUpAndFingerReleased())
		{
			if(menuManager.IsMenuMode(menuManager.GetGameState()))
				menuManager.SetGameState(GameState.SelectLanguage);
			else
				menuManager.SetGameState(GameState.SelectLanguagePause);
		}
	}
}
