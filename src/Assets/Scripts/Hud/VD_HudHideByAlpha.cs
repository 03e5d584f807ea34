/*
 * Hides and shows a textured hud element by animating an alpha value in LateUpdate. Show heads
 * toward alphaWhenShow, Hide toward alphaWhenHidden and HideCompletely toward 0, while the Force
 * methods jump straight to those ends. The value is written as black with opacity 1 - alpha, on
 * the shared material by default. The renderer is turned off when a fully hidden state is reached,
 * or when the element is not in the hud manager.
 */
using UnityEngine;

public class VD_HudHideByAlpha : VD_HudElementTextured
{
	/// <summary>
	/// Ranges from 0 (fully hidden) up to alphaWhenShow. LateUpdate compares it exactly to its
	/// targets, which works because the Force methods snap it to them.
	/// </summary>
	protected float currentAlpha;
	
	bool isAnimationDone;

	bool isHiding;	
	
	bool isHidingCompletely;

	public float alphaWhenHidden = 0.5f;
	public float alphaWhenShow = 1.0f;

	public float hideSpeed = 1.5f;
	public float showSpeed = 2.5f;
	
	public bool useSharedMaterial = true;
	
	public bool IsAnimationDone()
	{
		return isAnimationDone;
	}
	
	public override void Reset ()
	{
		base.Reset();
		
		if (isAddedToHudManager)
		{
			ForceShow();
		}
	}	

	public override void OnRemovedFromHudManager ()
	{
		base.OnRemovedFromHudManager ();
		
		ForceHideCompletely();
	}
	
	void SetCurrentAlpha(float alpha)
	{
		if (useSharedMaterial)
		{
			// Inverted: alpha 1 gives opacity 0, and alphaWhenHidden 0.5 gives opacity 0.5. With
			// useSharedMaterial, every renderer sharing the material changes.
			GetComponent<Renderer>().sharedMaterial.SetColor("_Color", new Color(0,0,0,1-alpha));
		}
		else
		{
			GetComponent<Renderer>().material.SetColor("_Color", new Color(0, 0, 0, 1-alpha));
		}
	}
	
	public void SetAlphaWhenShow()
	{
		SetCurrentAlpha(alphaWhenShow);
	}

	public virtual void ForceShow ()
	{
		GetComponent<Renderer>().enabled = true;
		hidden = false;
		
		currentAlpha = alphaWhenShow;
		SetAlphaWhenShow();
		isAnimationDone = true;
		isHidingCompletely = false;
	}

	public override void Show ()
	{
		GetComponent<Renderer>().enabled = true;
		
		Enable();
		hidden = false;
		isHiding = false;
		
		isAnimationDone = false;
		isHidingCompletely = false;
	}

	public override void Hide ()
	{
		if(!hidden)
		{
			GetComponent<Renderer>().enabled = true;
		}
		else if(hidden && currentAlpha == 0)
		{
			// If the element is already hidden at alpha 0, the renderer stays off and the shared
			// material gets the shown value back.
			GetComponent<Renderer>().enabled = false;
			if (useSharedMaterial)
			{
				SetAlphaWhenShow();
			}
		}
		
		isAnimationDone = false;
		isHiding = true;
        isHidingCompletely = false;
	}
	
	public void HideCompletely ()
	{
		if(!hidden)
		{
			GetComponent<Renderer>().enabled = true;
		}
		else if(hidden && currentAlpha == 0)
		{
			GetComponent<Renderer>().enabled = false;
			if (useSharedMaterial)
			{
				SetAlphaWhenShow();
			}
		}
		
		isAnimationDone = false;
		isHiding = false;
        isHidingCompletely = true;
	}
	
	public void ForceHideCompletely ()
	{
		Disable();
		hidden = true;
		currentAlpha = 0.0f;
		SetCurrentAlpha(0.0f);
		isAnimationDone = true;
		isHiding = false;
        isHidingCompletely = true;
		
		// currentAlpha was just set to 0, so this branch is always taken.
		if(currentAlpha == 0 || !isAddedToHudManager)
		{
			GetComponent<Renderer>().enabled = false;
			if (useSharedMaterial)
			{
				SetAlphaWhenShow();
			}
		}
	}

	public override void ForceHide ()
	{
		hidden = true;
		currentAlpha = alphaWhenHidden;
		SetCurrentAlpha(alphaWhenHidden);
		isAnimationDone = true;
		isHiding = false;
        isHidingCompletely = false;
		
		// The renderer goes off only when the hidden alpha is 0 or the element is not in the hud
		// manager; otherwise it stays visible at the partial alpha.
		if(currentAlpha == 0 || !isAddedToHudManager)
		{
			GetComponent<Renderer>().enabled = false;
			if (useSharedMaterial)
			{
				SetAlphaWhenShow();
			}
		}
	}

    public bool IsHidingCompletely()
    {
        return isHidingCompletely;
    }

    public override void LateUpdate()
    {
        if (isAddedToHudManager)
        {
            // Branches are checked in priority order, so a complete hide wins over a normal hide
            // or show. At hideSpeed 1.5, a complete hide from 1 takes about 0.67 seconds.
            if (isHidingCompletely && currentAlpha != 0.0f)
            {
                currentAlpha -= hideSpeed * Time.deltaTime;

                if (currentAlpha < 0.0f)
                {
                    // Overshoot snaps through ForceHideCompletely, which sets currentAlpha to 0,
                    // and the write below then uses that snapped value.
                    ForceHideCompletely();
                }

                SetCurrentAlpha(currentAlpha);
            }
            else if (isHiding && !hidden && currentAlpha != alphaWhenHidden)
            {
                currentAlpha -= hideSpeed * Time.deltaTime;

                if (currentAlpha < alphaWhenHidden)
                {
                    ForceHide();
                }

                SetCurrentAlpha(currentAlpha);
            }
            else if (!isHiding && !hidden && currentAlpha != alphaWhenShow)
            {
                // At showSpeed 2.5, going from 0.5 to 1 takes 0.2 seconds.
                currentAlpha += showSpeed * Time.deltaTime;

                if (currentAlpha > alphaWhenShow)
                {
                    ForceShow();
                }

                SetCurrentAlpha(currentAlpha);
            }
        }

        base.LateUpdate();
    }
}
