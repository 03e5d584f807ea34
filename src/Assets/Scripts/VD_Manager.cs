/*
 * Base component whose flag is cleared by Initialize and set by StartUpdating, then read through
 * CanStartUpdating.
 */
using UnityEngine;


public class VD_Manager : MonoBehaviour
{
    protected bool canStartUpdating;
	virtual public void Initialize()
   	{
		canStartUpdating = false;
	}

    virtual public void StartUpdating()
   	{
        canStartUpdating = true;
    }
    
    public bool CanStartUpdating()
    {
        return canStartUpdating;
    }
    
    /// <summary>
    /// Returns false unless a subclass overrides it.
    /// </summary>
    virtual public bool IsMinigameController()
    {
        return false;
    }
}
