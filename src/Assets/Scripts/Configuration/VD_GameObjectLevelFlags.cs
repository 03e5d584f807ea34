/*
 * Moves a game object and all its descendants to a layer chosen from the game modes its disabled
 * level flags exclude. SetGameModeLayer turns the flag list into three per-mode switches and maps
 * them to a named layer, and SetGameObjectLayer applies that layer recursively.
 */
using UnityEngine;

public class VD_GameObjectLevelFlags : MonoBehaviour
{
	// level flags:
	public LevelFlags[]	disabledLevelFlags;
	public GameEvent[]	disabledUnlessEventHappened;
	public GameEvent[]	disabledIfEventHappened;
	
	private void SetGameModeLayer ()
	{
		bool iActivatedInChallengeMode		= true;
		bool iActivatedInNormalMode			= true;
		bool iActivatedInAfterTutorialMode	= true;
		
		if(disabledLevelFlags != null)
		{
			for(int i = 0; i < disabledLevelFlags.Length; i++)
			{
				if(disabledLevelFlags[i] == LevelFlags.NormalMode)
				{
					iActivatedInNormalMode = false;
				}
				else if(disabledLevelFlags[i] == LevelFlags.Challenge)
				{
					iActivatedInChallengeMode = false;
				}
				else if(disabledLevelFlags[i] == LevelFlags.AfterTutorial)
				{
					iActivatedInAfterTutorialMode = false;
				}
			}
		}
		
		// default / NormalMode / ChallengeMode layers
		LayerMask mLayer = (LayerMask)gameObject.layer;
		// Checked in order: enabled in both normal and challenge mode gives Default, in only one
		// gives that mode's layer, in neither but after-tutorial gives AfterTutorialMode,
		// otherwise the current layer stays. Example: disabledLevelFlags {Challenge} gives
		// NormalMode.
		if(iActivatedInNormalMode && iActivatedInChallengeMode)
		{
			// default
			mLayer = (LayerMask)LayerMask.NameToLayer("Default");
		}
		else if(iActivatedInNormalMode)
		{
			// NormalMode
			mLayer = (LayerMask)LayerMask.NameToLayer("NormalMode");
		}
		else if(iActivatedInChallengeMode)
		{
			// ChallengeMode
			mLayer = (LayerMask)LayerMask.NameToLayer("ChallengeMode");
		}
		else if(iActivatedInAfterTutorialMode)
		{
			// AfterTutorialMode
			mLayer = (LayerMask)LayerMask.NameToLayer("AfterTutorialMode");
		}
		
		if(gameObject.layer != mLayer)
		{
			SetGameObjectLayer(gameObject, mLayer);	
		}
	}
	
	/// <summary>
	/// Depth-first: sets this object's layer, then each child's subtree.
	/// </summary>
	public static void SetGameObjectLayer (GameObject go, LayerMask layerMask)
	{
		go.layer = layerMask;
		for (int i = 0; i < go.transform.GetChildCount(); i++) {
			SetGameObjectLayer(go.transform.GetChild(i).gameObject, layerMask);
		}
	}
}
