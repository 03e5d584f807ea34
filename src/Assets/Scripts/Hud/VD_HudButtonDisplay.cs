
/// <summary>
/// Button whose touched look marks navigation as off: deactivating navigation shows it touched and
/// activating clears it. Only while navigation is active does touched follow activation, though
/// presses always play the sound.
/// </summary>
public class VD_HudButtonDisplay : VD_HudButtonWithText
{
	private bool navigationActivated;

	public override void Reset()
	{
		base.Reset();
		this.OnActivateNavigation();
	}

	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		this.OnActivateNavigation();
	}

	public override void OnActivateNavigation()
	{
		base.OnActivateNavigation();
		this.SetTouched(false);
		this.navigationActivated = true;
	}

	public override void OnDeactivateNavigation()
	{
		base.OnDeactivateNavigation();
		this.SetTouched(true);
		this.navigationActivated = false;
	}

	public override void ApplyHudElementEffects()
	{
		if (this.navigationActivated)
		{
			this.SetTouched(base.isElementActivated());
		}
		if (base.isElementPressDown())
		{
			this.PlaySound();
		}
	}
}
