/*
 * Places a HUD element drawn by a multi-atlas sprite, which plays initialAnimation first and moves
 * to idleAnimation once that finishes. Position and click quad both come from the sprite's width
 * and height, anchored to the chosen corner, with offsets pushing inward. Visibility goes through
 * the sprite's Enable and Disable.
 */
using UnityEngine;

[RequireComponent(typeof(VD_GraphicsSpriteWithMultipleAtlas))]
public class VD_HudSpriteWithMultipleAtlas : VD_HudElement {
	
	protected VD_GraphicsSpriteWithMultipleAtlas		sprite;
	
	// animations
	public string initialAnimation = "Intro";
	public string idleAnimation = "Idle";
	
	public override void Initialize() {
		sprite = GetComponent<VD_GraphicsSpriteWithMultipleAtlas>();
		sprite.Initialize();
		
		// Own renderer off; the sprite component handles showing the element.
		GetComponent<Renderer>().enabled = false;
		
		base.Initialize();
	}

	protected override void SetRotation () {
		transform.rotation = hudManager.GetHudCamera().transform.rotation;
		// Adds no rotation, so the element matches the HUD camera's orientation.
		transform.Rotate(Vector3.zero);
	}
	
	protected override void SetScale () {
		// Unit scale keeps the sprite's width and height as the real size used for placement and
		// clicks.
		transform.localScale = Vector3.one;
	}
	
	public override void OnAddedToHudManager () {
		sprite.Enable();
	}
	
	public override void OnRemovedFromHudManager () {
		sprite.Disable();
	}
	
	protected override void SetPosition() {
		
		// reset position
		Vector3	position = transform.position;
		
		position = hudManager.GetHudCamera().transform.position;
		
		// alignment
		if (alignment == HudAlignment.TopLeft) {
			position.x += sprite.GetWidth() * 0.5f - hudManager.halfHudSize.x + positionOffsetX;
			position.y += -(sprite.GetHeight() * 0.5f) + hudManager.halfHudSize.y - positionOffsetY;
		}
		else if (alignment == HudAlignment.TopRight) {
			position.x += -(sprite.GetWidth() * 0.5f) + hudManager.halfHudSize.x - positionOffsetX;
			position.y += -(sprite.GetHeight() * 0.5f) + hudManager.halfHudSize.y - positionOffsetY;
		}
		else if (alignment == HudAlignment.BottomLeft) {
			position.x += sprite.GetWidth() * 0.5f - hudManager.halfHudSize.x + positionOffsetX;
			position.y += sprite.GetHeight() * 0.5f - hudManager.halfHudSize.y + positionOffsetY;
		}
		else if (alignment == HudAlignment.BottomRight) {
			// BottomRight with halfHudSize (10, 6), sprite 4 by 2 and offsets 1 shifts x by -2 +
			// 10 - 1 = 7 and y by 1 - 6 + 1 = -4.
			position.x += -(sprite.GetWidth() * 0.5f) + hudManager.halfHudSize.x - positionOffsetX;
			position.y += sprite.GetHeight() * 0.5f - hudManager.halfHudSize.y + positionOffsetY;				
		}
		else if (alignment == HudAlignment.Center) {
			// nothing to do
		}
		
		// Depth comes from the HUD plane plus zOrder, whatever the camera's z.
		position.z = hudManager.hudZposition + zOrder;
		
		position += relativeElementPosition;
		
		transform.position = position;
	}
	
	protected override void SetClickQuad() {
		Vector3 bottomLeftPos = transform.position - hudManager.GetHudCamera().transform.position;
		bottomLeftPos.z = hudManager.hudZposition + zOrder;
		bottomLeftPos.x += hudManager.halfHudSize.x;
		bottomLeftPos.y += hudManager.halfHudSize.y;
		
		// Opposite side offsets shift the centre by half their difference, so extra width lands on
		// one side only: left 4 and right 0 move x by -2 as the width grows by 4.
		bottomLeftPos.x -= clickQuadOffsetLeft * 0.5f;
		bottomLeftPos.y += clickQuadOffsetTop * 0.5f;
		bottomLeftPos.x += clickQuadOffsetRight * 0.5f;
		bottomLeftPos.y -= clickQuadOffsetBottom * 0.5f;
		
		quad = new VD_Quad(bottomLeftPos, sprite.GetWidth() + clickQuadOffsetLeft + clickQuadOffsetRight, 
			sprite.GetHeight() + clickQuadOffsetBottom + clickQuadOffsetTop);
	}
	
	// auto appearance effect
	public override void Show() {
		sprite.Enable();
		
		base.Show();
	}
	
	public override void Hide() {
		sprite.Disable();
		
		base.Hide();
	}
	
	// update
	public override void Update ()
	{
		base.Update ();
		
		// Switches only after the intro has finished and while on the HUD; any other animation is
		// left alone.
		if (isAddedToHudManager && sprite.IsAnimationDone() && sprite.GetCurrentAnimation().CompareTo(initialAnimation) == 0) {
			sprite.SetAnimation(idleAnimation);
		}
	}
}
