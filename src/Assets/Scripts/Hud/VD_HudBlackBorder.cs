/*
 * Textured HUD element moved to the "HudBorder" layer and placed flush against a corner of the HUD
 * area around the HUD camera. It also applies z order, a relative offset and any attached-screen
 * offset.
 */
using UnityEngine;

public class VD_HudBlackBorder : VD_HudElementTextured
{
	public override void Initialize()
	{
		base.Initialize();
		base.gameObject.layer = LayerMask.NameToLayer("HudBorder");
	}

	protected override void SetPosition()
	{
		// The position starts from the HUD camera, so the corner maths is relative to its centre.
		Vector3 vector = base.transform.position;
		vector = this.hudManager.GetHudCamera().transform.position;
		// TopLeft example: x = cam.x + width/2 − halfHud.x + offsetX puts the left edge on the
		// HUD's left side, moved inward by the offset. Alignments not listed leave x and y at the
		// camera centre.
		switch (this.alignment)
		{
		case HudAlignment.TopLeft:
			vector.x += base.transform.localScale.x * 0.5f - this.hudManager.halfHudSize.x + this.positionOffsetX;
			vector.y += -base.transform.localScale.y * 0.5f + this.hudManager.halfHudSize.y - this.positionOffsetY;
			break;
		case HudAlignment.TopRight:
			vector.x += -base.transform.localScale.x * 0.5f + this.hudManager.halfHudSize.x - this.positionOffsetX;
			vector.y += -base.transform.localScale.y * 0.5f + this.hudManager.halfHudSize.y - this.positionOffsetY;
			break;
		case HudAlignment.BottomLeft:
			vector.x += base.transform.localScale.x * 0.5f - this.hudManager.halfHudSize.x + this.positionOffsetX;
			vector.y += base.transform.localScale.y * 0.5f - this.hudManager.halfHudSize.y + this.positionOffsetY;
			break;
		case HudAlignment.BottomRight:
			vector.x += -base.transform.localScale.x * 0.5f + this.hudManager.halfHudSize.x - this.positionOffsetX;
			vector.y += base.transform.localScale.y * 0.5f - this.hudManager.halfHudSize.y + this.positionOffsetY;
			break;
		}
		// Depth comes only from the HUD plane plus zOrder, whatever the camera's z.
		vector.z = this.hudManager.hudZposition + this.zOrder;
		vector += this.relativeElementPosition;
		// Applied last, so the screen offset acts on the fully built position.
		vector = this.AddAttachToScreenOffset(vector);
		base.transform.position = vector;
	}
}
