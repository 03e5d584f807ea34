/*
 * Slides a hud element off-screen toward its aligned corner and back again. Initialize computes
 * hideDisplacement from the element's size and alignment, plus a speed that covers that distance
 * in DefaultHideElapsedTime. Show and Hide set a direction and a target. Each LateUpdate then
 * steps currentDisplacement toward the target and adds it to the position after the base update,
 * and HasReachedEnd decides, per corner, when a move is over.
 */
using UnityEngine;

public class VD_HudHideByMoving : VD_HudElementTextured
{	
	protected Vector3 displacementDirection;
	protected Vector3 currentDisplacement;

	protected Vector3 targetDisplacement;
	/// <summary>
	/// These fields are not serialized, so they hold only the values assigned at runtime.
	/// </summary>
	[System.NonSerialized]
	public Vector3 hideDisplacement;
	[System.NonSerialized]
	public float displacementSpeed;
	[System.NonSerialized]
	public float elapsedTime = 0.25f;

	public bool hideByRotation;
	
	bool isAnimationDone;
	
	public bool IsAnimationDone()
	{
		return isAnimationDone;
	}
	
	public override void Initialize ()
	{
		base.Initialize ();
		
		VD_HudManager hudManager = VD_HudManager.Instance;
		
		elapsedTime = hudManager.DefaultHideElapsedTime;
		
		CalculateHideDisplacement();
		CalculateDisplacementSpeed();
	}
	
	public override void Reset ()
	{
		base.Reset();
		
		if (isAddedToHudManager)
		{
			ForceShow();
		}
	}

	public void CalculateDisplacementSpeed()
	{
		// Distance divided by time, so a move lasts elapsedTime seconds. For example,
		// hideDisplacement (-100, 50, 0) is about 111.8 long, and with elapsedTime 0.25 the speed
		// is about 447 per second. For Center the displacement is zero, which gives a speed of 0.
		displacementSpeed = Vector3.Distance(hideDisplacement,Vector3.zero)/elapsedTime;
	}

	public virtual void ForceShow ()
	{
		hidden = false;
		
		// Direction points from the hidden offset back to zero.
		displacementDirection = Vector3.zero - hideDisplacement;
		displacementDirection.Normalize();
		
		targetDisplacement = Vector3.zero;
		currentDisplacement = Vector3.zero;
		
		isAnimationDone = true;
	}

	public override void Show ()
	{
		// Only starts a move from the hidden state, so repeated calls do nothing.
		if(hidden)
		{
			hidden = false;
		
			displacementDirection = Vector3.zero - hideDisplacement;
			displacementDirection.Normalize();
			
			targetDisplacement = Vector3.zero;
			
			isAnimationDone = false;
		}
	}

	public override void Hide ()
	{
		if(!hidden)
		{
			hidden = true;
			
			displacementDirection = hideDisplacement - Vector3.zero;
			displacementDirection.Normalize();
		
			targetDisplacement = hideDisplacement;
			
			isAnimationDone = false;
		}
	}
	
	public override void ForceHide()
	{
		// Jumps straight to the hidden offset and applies it on top of the base position
		// immediately, without waiting for LateUpdate.
		currentDisplacement = hideDisplacement;
		targetDisplacement = hideDisplacement;		
		
		SetPosition();
		
		transform.position += currentDisplacement;
		
		hidden = true;
	}

	public virtual void CalculateHideDisplacement()
	{
		// Width and height include the click-quad margins, so the click area moves past the corner
		// along with the mesh.
		float f = transform.localScale.x * meshDimensions.x + clickQuadOffsetLeft + clickQuadOffsetRight;
		float f2 = transform.localScale.y * meshDimensions.y + clickQuadOffsetBottom + clickQuadOffsetTop;
		
		hideDisplacement = Vector3.zero;
		
		// The signs push the element toward its own corner; for example, TopLeft gives (-f, f2).
		// Center leaves the displacement at zero, so that element never moves.
		switch(alignment)
		{
			case HudAlignment.TopLeft:
			{
				hideDisplacement.x = -f;
				hideDisplacement.y = f2;
			}break;
			
			case HudAlignment.TopRight:
			{
				hideDisplacement.x = f;
				hideDisplacement.y = f2;				
			}break;
			
			case HudAlignment.BottomLeft:
			{
				hideDisplacement.x = -f;
				hideDisplacement.y = -f2;				
			}break;
			
			case HudAlignment.BottomRight:
			{
				hideDisplacement.x = f;
				hideDisplacement.y = -f2;				
			}break;
			
			case HudAlignment.Center:
			{
				
			}break;
		}
	}

	public override void LateUpdate ()
	{	
		base.LateUpdate();
		
		if(isAddedToHudManager)
		{
			UpdateDisplacement();
			
			transform.position += currentDisplacement;
		}
	}

	public bool HasReachedEnd ()
	{
		// Any alignment not listed counts as already finished.
		bool hasReachedEnd = true;
		
		switch(alignment)
		{
			case HudAlignment.TopRight:
			{
				// hidden means the element is moving toward hideDisplacement. A move ends when
				// either axis reaches or passes its target; for example, hiding at TopRight ends
				// at x >= f or y >= f2.
				if(hidden)
					hasReachedEnd = currentDisplacement.x >= targetDisplacement.x || currentDisplacement.y >= targetDisplacement.y;
				else
					hasReachedEnd = currentDisplacement.x <= targetDisplacement.x || currentDisplacement.y <= targetDisplacement.y;
			}break;
			
			case HudAlignment.TopLeft:
			{
				if(hidden)
					hasReachedEnd = currentDisplacement.x <= targetDisplacement.x || currentDisplacement.y >= targetDisplacement.y;
				else
					hasReachedEnd = currentDisplacement.x >= targetDisplacement.x || currentDisplacement.y <= targetDisplacement.y;
			}break;
			
			case HudAlignment.BottomRight:
			{
				if(hidden)
					hasReachedEnd = currentDisplacement.x >= targetDisplacement.x || currentDisplacement.y <= targetDisplacement.y;
				else
					hasReachedEnd = currentDisplacement.x <= targetDisplacement.x || currentDisplacement.y >= targetDisplacement.y;
			}break;
			
			case HudAlignment.BottomLeft:
			{
				if(hidden)
					hasReachedEnd = currentDisplacement.x <= targetDisplacement.x || currentDisplacement.y <= targetDisplacement.y;
				else
					hasReachedEnd = currentDisplacement.x >= targetDisplacement.x || currentDisplacement.y >= targetDisplacement.y;
			}break;
			
			case HudAlignment.Center:
			{
				hasReachedEnd = true;
			}break;
		}
		
		return hasReachedEnd;
	}

	public virtual void UpdateDisplacement ()
	{
		if(currentDisplacement != targetDisplacement)
		{
			if(!HasReachedEnd())
			{
				// One frame's step. If it reaches or passes the end, the displacement snaps
				// exactly to the target so the != test above settles.
				currentDisplacement += displacementDirection*Time.deltaTime*displacementSpeed;
				
				if(HasReachedEnd ())
				{
					currentDisplacement = targetDisplacement;
					isAnimationDone = true;
				}
			}
		}
		else
		{
			// The displacement already equals the target, as it always does for Center, so the
			// animation counts as done.
			isAnimationDone = true;
		}
	}
}
