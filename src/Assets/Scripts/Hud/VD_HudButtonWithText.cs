/*
 * Button with an optional TextMesh child named "AssociatedText". Each text operation is gated by
 * childCount > 0. On being added to the HUD manager it loads text by textID from the text manager,
 * using the current level's pack or a custom pack. It then switches font, size and offset to the
 * selected language. The text colour follows touch state, and the text renderer is shown and
 * hidden with the button.
 */
using UnityEngine;

public class VD_HudButtonWithText : VD_HudButton
{
	public Color textColor = Color.white;

	public string textID;

	protected VD_Text textToWrite;

	protected TextMesh textMesh;

	protected VD_TextManager textManager;

	public Color colorWhenActive = new Color(0.486f, 0.309f, 0.627f, 1f);

	public bool useCustomTextPack;

	public string textPackID;

	public bool doNotLoadText;

	public float textZ = 0.02f;

	protected float initialTextDisplacement;

	/// <summary>
	/// Does nothing when there is no text child.
	/// </summary>
	public void SetText(string text)
	{
		if (this.textMesh != null)
		{
			this.textMesh.text = "HACK!" + text;
			this.textMesh.text = text;
		}
	}

	public void SetTextColor(Color c)
	{
		if (this.textMesh != null)
		{
			this.textMesh.GetComponent<Renderer>().material.color = c;
		}
	}

	/// <summary>
	/// The text renderer is enabled and the text loaded before the base handles being added.
	/// </summary>
	public override void OnAddedToHudManager()
	{
		if (base.transform.childCount > 0)
		{
			this.textMesh.GetComponent<Renderer>().enabled = true;
		}
		this.SetInitialText();
		base.OnAddedToHudManager();
	}

	public override void OnRemovedFromHudManager()
	{
		if (base.transform.childCount > 0)
		{
			this.textMesh.GetComponent<Renderer>().enabled = false;
		}
		base.OnRemovedFromHudManager();
	}

	/// <summary>
	/// textMesh must exist before base.Initialize, and its starting y is recorded afterwards as the
	/// base for language scaling.
	/// </summary>
	public override void Initialize()
	{
		this.textManager = VD_TextManager.Instance;
		if (base.transform.childCount > 0)
		{
			this.textMesh = base.transform.FindChild("AssociatedText").GetComponent<TextMesh>();
			this.textMesh.GetComponent<Renderer>().material.color = this.textColor;
		}
		base.Initialize();
		if (base.transform.childCount > 0)
		{
			this.initialTextDisplacement = this.textMesh.transform.localPosition.y;
		}
	}

	/// <summary>
	/// doNotLoadText skips loading entirely; a missing text entry writes "ERROR".
	/// </summary>
	protected virtual void SetInitialText()
	{
		if (!this.doNotLoadText)
		{
			if (!this.useCustomTextPack)
			{
				this.textToWrite = this.textManager.GetText(Application.loadedLevelName, this.textID);
			}
			else
			{
				this.textToWrite = this.textManager.GetText(this.textPackID, this.textID);
			}
			if (base.transform.childCount > 0)
			{
				this.ChangeToCurrentLanguageFont();
			}
			if (this.textToWrite != null)
			{
				this.SetText(this.textToWrite.GetText());
			}
			else
			{
				this.SetText("ERROR");
			}
		}
	}

	protected virtual void ChangeToCurrentLanguageFont()
	{
		this.textMesh.font = this.textManager.GetSelectedLanguageFont();
		this.textMesh.GetComponent<Renderer>().material = this.textMesh.font.material;
		this.textMesh.characterSize = this.textManager.GetSelectedLanguageSizeFactor();
		// y = initial / sizeFactor; for example 0.3 with factor 1.5 gives 0.2.
		this.textMesh.transform.localPosition = new Vector3(this.textMesh.transform.localPosition.x, this.initialTextDisplacement * 1f / this.textManager.GetSelectedLanguageSizeFactor(), this.textMesh.transform.localPosition.z);
		// The colour is reapplied because the renderer's material was just replaced with the
		// font's material.
		if (this.isTouched)
		{
			this.textMesh.GetComponent<Renderer>().material.color = this.colorWhenActive;
		}
		else
		{
			this.textMesh.GetComponent<Renderer>().material.color = this.textColor;
		}
	}

	protected override void SetPosition()
	{
		base.SetPosition();
		if (base.transform.childCount > 0)
		{
			// Text depth is pinned to textZ in local space after the base positions the button.
			this.textMesh.transform.localPosition = new Vector3(this.textMesh.transform.localPosition.x, this.textMesh.transform.localPosition.y, this.textZ);
		}
	}

	/// <summary>
	/// Text colour changes only on a transition, then the base swaps the mesh and stores the flag.
	/// </summary>
	public override void SetTouched(bool touched)
	{
		if (touched)
		{
			if (!this.isTouched)
			{
				this.SetTextColor(this.colorWhenActive);
			}
		}
		else if (this.isTouched)
		{
			this.SetTextColor(this.textColor);
		}
		base.SetTouched(touched);
	}

	protected override void SetRotation()
	{
		base.SetRotation();
		if (base.transform.childCount > 0)
		{
			// The text's local rotation copies the button's world rotation.
			this.textMesh.transform.localRotation = base.transform.rotation;
		}
	}

	public override void Hide()
	{
		if (base.transform.childCount > 0)
		{
			this.textMesh.GetComponent<Renderer>().enabled = false;
		}
		base.Hide();
	}

	public override void ForceHide()
	{
		if (base.transform.childCount > 0)
		{
			this.textMesh.GetComponent<Renderer>().enabled = false;
		}
		base.ForceHide();
	}

	public override void Show()
	{
		if (base.transform.childCount > 0)
		{
			this.textMesh.GetComponent<Renderer>().enabled = true;
		}
		base.Show();
	}
}
