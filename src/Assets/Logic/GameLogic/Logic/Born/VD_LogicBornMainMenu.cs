using UnityEngine;

/// <summary>
/// The big Born on the main menu and its magenta background, shown only while the menu is on
/// screen.
/// </summary>
public class VD_LogicBornMainMenu : VD_Logic
{	
	protected VD_GraphicsSpriteWithMultipleAtlas sprite;
	
	//************************
	//			MANAGERS
	//************************
	
	private VD_ProfileManager profileManager;
	private VD_MenuManager menuManager;
	private VD_TextManager textManager;
	
	//****************************
	//			GRAPHICS
	//****************************
	
	private GameObject magenta1;
	private GameObject magenta2;
	
	//************************
	//			INIT
	//************************
	
	public override void Initialize()
	{
		//Get the sprite.
		sprite = (transform.FindChild("BornSprite")).GetComponent<VD_GraphicsSpriteWithMultipleAtlas>();
		// The sprite gets its Initialize message before anything here calls it.
		sprite.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
		
		//Get all the managers.
		gameWorldManager = VD_GameWorldManager.Instance;
		menuManager = VD_MenuManager.Instance;
		textManager = VD_TextManager.Instance;
		
		profileManager = VD_ProfileManager.Instance;
		
		//Get all the graphics.
		magenta1 = GameObject.Find("BackgroundMagentaDark1");
		magenta2 = GameObject.Find("BackgroundMagentaDark2");
		
		//Done.
		base.Initialize();
	}

	//************************
	//		PAUSE/UNPAUSE
	//************************

	public override void Pause()
	{
		sprite.Pause();
		base.Pause();
	}

	public override void Unpause()
	{
		sprite.Unpause();
		base.Unpause();
	}
	
	//************************
	//			HIDE
	//************************
	
	public void Hide()
	{
		sprite.Disable();
	}

	//************************
	//	UPDATE ANIMATION
	//************************
	
	protected virtual void SetAnimation(string animation, bool isLookingRight, bool reverseAnimation)
	{
		sprite.SetAnimation(animation, isLookingRight, reverseAnimation);
	}
	
	protected virtual void SetAnimation(string animation, bool isLookingRight)
	{
		SetAnimation(animation, isLookingRight, false);
	}
	
	//*************************
	//		UPDATE STATE
	//*************************

	protected override LogicState UpdateState()
	{
		switch(currentState)
		{
		case(LogicState.Idle):
			// Idle and Activated follow the menu's game state; ChangeState then picks what to
			// show.
			if(menuManager.GetGameState() == GameState.MainMenu)
			{
				return LogicState.Activated;
			}
			break;
		case(LogicState.Activated):
			if(menuManager.GetGameState() != GameState.MainMenu)
			{
				return LogicState.Idle;
			}
			break;
		default:
			break;
		}
		
		return currentState;
	}

	//************************
	//		UPDATE LOGIC
	//************************

	public override void UpdateLogic()
	{
		base.UpdateLogic();
	}

	//**************************
	//		CHANGE STATE
	//**************************

	protected override void ChangeState(LogicState newState)
	{
		switch(newState)
		{
		case(LogicState.Idle):
			{
				//Hide the big sprite.
				sprite.Disable();
				
				//Deactivate the background.
				magenta1.GetComponent<Renderer>().enabled = false;
				magenta2.GetComponent<Renderer>().enabled = false;
			}
			break;
		case(LogicState.Activated):
			{
				//Check first all the conditions needed to put the big sprite on.
				//There is a save and the save is not corrupted.
				if((!profileManager.IsProfileEmpty(profileManager.GetSelectedProfileNumber()) 
					&& !profileManager.IsProfileCorrupted(profileManager.GetSelectedProfileNumber())))
				{

					//Check if the current language is internet and the game has been cleared at least once and the game has been started once.
					//In this case the awesome version will appear in the main menu.
					if(textManager.GetSelectedLanguage() == Language.Internet &&
						gameWorldManager.EventHappened(GameEvent.ClearedLevelWithBabyBornTransform) && 
						gameWorldManager.EventHappened(GameEvent.StartedGame))
					{
						sprite.Enable();
						SetAnimation("IdleAwesome", true);
				
						//Activate the background.
						magenta1.GetComponent<Renderer>().enabled = true;
						magenta2.GetComponent<Renderer>().enabled = true;
					}

					//The game has been cleared at least once.
					else if(gameWorldManager.EventHappened(GameEvent.ClearedLevelWithBabyBornTransform))
					{
						sprite.Enable();
						SetAnimation("Idle", true);
				
						//Activate the background.
						magenta1.GetComponent<Renderer>().enabled = true;
						magenta2.GetComponent<Renderer>().enabled = true;
					}
					//The game has been started but not cleared yet. In this case, the evil version is shown.
					else if(gameWorldManager.EventHappened(GameEvent.StartedGame))
					{
						sprite.Enable();
						SetAnimation("IdleBabyBorn", true);
				
						//Activate the background.
						magenta1.GetComponent<Renderer>().enabled = true;
						magenta2.GetComponent<Renderer>().enabled = true;
					}
					//If there is no event, no sprite and no background.
					else
					{
						sprite.Disable();
						magenta1.GetComponent<Renderer>().enabled = false;
						magenta2.GetComponent<Renderer>().enabled = false;
					}
				}
				//If condition didn't succeed.
				else
				{
					sprite.Disable();
					magenta1.GetComponent<Renderer>().enabled = false;
					magenta2.GetComponent<Renderer>().enabled = false;
				}
			}
			break;
		default:
			break;
		}
		
		//Change to the new state after finishing the actions w.r.t the old state.
		ChangeBaseState(newState);
	}

	//******************************
	//		CHANGE BASE STATE
	//******************************
	
	protected virtual void ChangeBaseState(LogicState newState)
	{
		base.ChangeState(newState);
	}
}
