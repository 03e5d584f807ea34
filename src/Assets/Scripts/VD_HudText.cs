/*
 * Shows a HUD text element through a child TextMesh named "AssociatedText". Its string is loaded
 * by ID from the text manager and drawn in the current language's font. Initialize caches the
 * managers, chooses the press sound, measures the rendered text and hides it until
 * OnAddedToHudManager shows it. The measured size, scaled by boundsFactor, shifted by the text
 * anchor and widened by the click offsets, becomes the quad that receives touches; UpdateText
 * re-measures the text and rebuilds that quad. SetTouched and SetSelected share the isTouched and
 * isSelected flags to pick color and scale, and touch takes priority over selection. SetPosition
 * can add a sine drift whose random phases are drawn in Reset.
 */
using UnityEngine;
using System;

public class VD_HudText : VD_HudElement
{
    protected VD_AudioManager audioManager;

    /// <summary>
    /// Set in Initialize to the clip name of a VD_AudioComponent on this object, or to the object's
    /// name when there is none.
    /// </summary>
    protected string soundOnPressed;

    protected VD_Text textToWrite;
    protected TextMesh textMesh;
    protected VD_TextManager textManager;

    /// <summary>
    /// Key looked up by UpdateText in the pack named by the loaded level, or in textPackID when
    /// useCustomTextPack is set.
    /// </summary>
    public string textID;

    public bool useCustomTextPack;
    public string textPackID;

    /// <summary>
    /// When true, UpdateText does nothing, so the text, font and click quad keep their current
    /// values.
    /// </summary>
    public bool doNotLoadText;

    /* TOUCHED COLORS */
    public Color colorWhenNotActive = new Color(0.792f, 0.792f, 0.792f, 1f);
    /// <summary>
    /// The inactive color is used when the text is idle, the active color while it is touched, and
    /// the selected color while it has focus without being touched.
    /// </summary>
    public Color colorWhenActive = new Color(0.486f, 0.309f, 0.627f, 1f);
    public Color colorWhenSelected = Color.white;

    protected bool isTouched;
    protected bool isSelected;
    /// <summary>
    /// World-space width and height of the text renderer's bounds, used as the base size of the
    /// click quad.
    /// </summary>
    protected Vector2 meshDimensions;

    /// <summary>
    /// Multiplies the measured text size to give the click quad; at 2.0, text 3 units wide gets a
    /// quad 6 units wide before offsets.
    /// </summary>
    public float boundsFactor = 2.0f;

    /// <summary>
    /// Both factors multiply the sine, so the drift amplitude is their product (0.25 units with the
    /// defaults), while the sine always advances at the rate of Time.time.
    /// </summary>
    public float floatingIntensity = 0.5f;
    public float floatingSpeed = 0.5f;

    /// <summary>
    /// Multiplier applied to initialScale by UpdateSize(true).
    /// </summary>
    public float scaleWhenSelected = 1.25f;
    public float scalingWhenSelected = 0.1f;

    // Activar o desactivar el efecto de flotación
    public bool activateFloatingEffect;

    /// <summary>
    /// Random phase offsets for the floating sine, set in Reset so elements do not drift in step.
    /// </summary>
    private float distorsionX;
    private float distorsionY;

    public TextMesh GetTextMesh()
    {
        return textMesh;
    }

    public override void Initialize()
    {
        // Stored before any scaling so UpdateSize always scales from the original size and never
        // compounds.
        initialScale = transform.localScale;

        VD_AudioComponent l_oAudioComponent = GetComponent<VD_AudioComponent>();
        if (l_oAudioComponent != null)
        {
            soundOnPressed = l_oAudioComponent.clipName;
        }
        else
        {
            soundOnPressed = this.name;
        }

        audioManager = VD_AudioManager.Instance;
        textManager = VD_TextManager.Instance;

        // Requires a child named "AssociatedText"; the as-cast yields null if that child has no
        // TextMesh.
        textMesh = transform.FindChild("AssociatedText").GetComponent(typeof(TextMesh)) as TextMesh;

        base.Initialize();

        // Bounds are read from the renderer, so they include the text's current scale and
        // rotation.
        meshDimensions = CalculateMeshDimensions();

        //Ocultar texto
        textMesh.GetComponent<Renderer>().enabled = false;

        textMesh.font = textManager.GetSelectedLanguageFont();
        textMesh.GetComponent<Renderer>().material = textManager.GetSelectedLanguageFontMaterial();

        // isTouched starts false, so this call only resets the scale; the color is set on the next
        // line because that branch leaves it unchanged.
        SetTouched(false);
        textMesh.GetComponent<Renderer>().material.color = colorWhenNotActive;

    }
    protected Vector2 CalculateMeshDimensions()
    {
        // Each extent is |min - max| of the world bounds; for example, min x -1.2 and max x 0.8
        // give a width of 2.0.
        Vector2 l_oDimensions = Vector2.zero;

        l_oDimensions.x = Mathf.Abs(textMesh.GetComponent<Renderer>().bounds.min.x - textMesh.GetComponent<Renderer>().bounds.max.x);
        l_oDimensions.y = Mathf.Abs(textMesh.GetComponent<Renderer>().bounds.min.y - textMesh.GetComponent<Renderer>().bounds.max.y);

        return l_oDimensions;
    }

    /// <summary>
    /// Takes the material from the font itself, sets the language's character size, then reapplies
    /// the touched or idle color because a new material was just assigned.
    /// </summary>
    protected virtual void ChangeToCurrentLanguageFont()
    {
        textMesh.font = textManager.GetSelectedLanguageFont();
        textMesh.GetComponent<Renderer>().material = textMesh.font.material;

        textMesh.characterSize = textManager.GetSelectedLanguageSizeFactor();

        if (isTouched)
        {
            textMesh.GetComponent<Renderer>().material.color = colorWhenActive;
        }
        else
        {
            textMesh.GetComponent<Renderer>().material.color = colorWhenNotActive;
        }
    }

    /// <summary>
    /// Moves the anchor point to the text's centre by half the width or height, opposite to the
    /// anchor side; for 4x2 text anchored LowerLeft, the point moves by +2 in x and +1 in y.
    /// </summary>
    private Vector3 ApplyAnchorDisplacement(Vector3 quadCenter)
    {
        float l_fDx = meshDimensions.x * 0.5f;
        float l_fDy = meshDimensions.y * 0.5f;

        switch (textMesh.anchor)
        {
            case TextAnchor.LowerCenter:
                quadCenter.x = quadCenter.x;
                quadCenter.y += l_fDy;
                break;

            case TextAnchor.LowerLeft:
                quadCenter.x += l_fDx;
                quadCenter.y += l_fDy;
                break;

            case TextAnchor.LowerRight:
                quadCenter.x += -l_fDx;
                quadCenter.y += l_fDy;
                break;

            case TextAnchor.MiddleCenter:
                quadCenter.x = quadCenter.x;
                quadCenter.y = quadCenter.y;
                break;

            case TextAnchor.MiddleLeft:
                quadCenter.x += l_fDx;
                quadCenter.y = quadCenter.y;
                break;

            case TextAnchor.MiddleRight:
                quadCenter.x += -l_fDx;
                quadCenter.y = quadCenter.y;
                break;

            case TextAnchor.UpperCenter:
                quadCenter.x = quadCenter.x;
                quadCenter.y += -l_fDy;
                break;

            case TextAnchor.UpperLeft:
                quadCenter.x += l_fDx;
                quadCenter.y += -l_fDy;
                break;

            case TextAnchor.UpperRight:
                quadCenter.x += -l_fDx;
                quadCenter.y += -l_fDy;
                break;
        }

        return quadCenter;
    }

    // Called when the size of the HUD was set (we use it to postpone the set of the quad)

    protected override void SetClickQuad()
    {
        // z is the HUD depth plus this element's zOrder; the half HUD size is passed as an offset
        // that is added to the element's position relative to the HUD camera.
        Vector3 l_oQuadCenter = Vector3.zero;
        l_oQuadCenter.z = hudManager.hudZposition + zOrder;

        l_oQuadCenter.x += hudManager.halfHudSize.x;
        l_oQuadCenter.y += hudManager.halfHudSize.y;

        quad = CalculateHudQuad(meshDimensions, l_oQuadCenter);
    }

    private VD_Quad CalculateHudQuad(Vector2 dimensions, Vector3 quadCenterOffset)
    {
        // The position is taken relative to the HUD camera, the offset is added, and the anchor
        // shift is applied to reach the text centre.
        Vector3 l_oQuadCenter = ApplyAnchorDisplacement(transform.position - hudManager.GetHudCamera().transform.position + quadCenterOffset);


        // Each offset moves the centre by half its value and widens the quad by the full value, so
        // only that side grows; clickQuadOffsetLeft = 1 moves the left edge out by 1 and leaves
        // the right edge in place.
        l_oQuadCenter.x -= clickQuadOffsetLeft * 0.5f;
        l_oQuadCenter.y += clickQuadOffsetTop * 0.5f;

        l_oQuadCenter.x += clickQuadOffsetRight * 0.5f;
        l_oQuadCenter.y -= clickQuadOffsetBottom * 0.5f;

        // For 2x1 text with boundsFactor 2 and no offsets, the quad is 4x2 around the text centre.
        return new VD_Quad(l_oQuadCenter, dimensions.x * boundsFactor + clickQuadOffsetLeft + clickQuadOffsetRight, dimensions.y * boundsFactor + clickQuadOffsetBottom + clickQuadOffsetTop);
    }


    public virtual void UpdateText()
    {
        if (!doNotLoadText)
        {
            if (!useCustomTextPack)
            {
                textToWrite = textManager.GetText(Application.loadedLevelName, textID);
            }
            else
            {
                textToWrite = textManager.GetText(textPackID, textID);
            }

            // The font is changed before the text is set, so the measurement below uses the new
            // font.
            ChangeToCurrentLanguageFont();

            if (textToWrite != null)
            {
                SetText(textToWrite.GetText());
            }
            else
            {
                // A missing text entry shows "ERROR" instead of leaving stale text on screen.
                SetText("ERROR");
            }

            // The new text can change the size, so the bounds are measured again and the base
            // class rebuilds the click quad.
            meshDimensions = CalculateMeshDimensions();
            RecalculateHudQuad();
        }
    }

    public override void OnAddedToHudManager()
    {
        textMesh.GetComponent<Renderer>().enabled = true;
        base.OnAddedToHudManager();
    }

    public override void OnRemovedFromHudManager()
    {
        //Hide text
        textMesh.GetComponent<Renderer>().enabled = false;
        base.OnRemovedFromHudManager();
    }

    public override void Reset()
    {
        base.Reset();
        // Text is reloaded only while the element is on the HUD; the flags and drift phases below
        // are reset in every case.
        if (isAddedToHudManager)
        {
            UpdateText();
        }
        SetTouched(false);
        isSelected = false;
        // Random.value lies in [0, 1], so each phase falls between 0 and 100.
        distorsionX = UnityEngine.Random.value * 100;
        distorsionY = UnityEngine.Random.value * 100;
    }

    public override void OnFocus()
    {
        base.OnFocus();
        // Focus applies the selection look, which SetSelected holds back while the text is
        // touched.
        SetSelected(true);
    }

    public override void OnUnfocus()
    {
        base.OnUnfocus();
        SetSelected(false);
    }
    public override void Show()
    {
        // Show and Hide only toggle the text renderer and do not call the base class.
        textMesh.GetComponent<Renderer>().enabled = true;
    }

    public override void Hide()
    {
        textMesh.GetComponent<Renderer>().enabled = false;
    }

    public override void ForceHide()
    {
        textMesh.GetComponent<Renderer>().enabled = false;
    }

    protected override void SetPosition()
    {
        base.SetPosition();

        if (activateFloatingEffect)
        {
            // The drift is added after the base sets the position; for example, x moves by
            // floatingIntensity * sin(Time.time + distorsionX) * floatingSpeed.
            transform.position = new Vector3(transform.position.x + floatingIntensity * Mathf.Sin(Time.time + distorsionX) * floatingSpeed,
                                         transform.position.y + floatingIntensity * Mathf.Sin(Time.time + distorsionY) * floatingSpeed,
                                         transform.position.z);

        }
    }

    /// <summary>
    /// These empty overrides replace the base behaviour with nothing, so the scale stays under
    /// UpdateSize's control.
    /// </summary>
    protected override void SetRotation()
    {

    }

    protected override void SetScale()
    {
    }

    private void UpdateSize(bool selectedSize)
    {
        if (selectedSize)
        {
            transform.localScale = initialScale * scaleWhenSelected;
        }
        else
        {
            transform.localScale = initialScale;
        }
    }

    public void SetText(string text)
    {
        textMesh.text = "HACK!" + text;
        textMesh.text = text;
    }

    public override void ApplyHudElementEffects()
    {
        // The touched state follows activation on every call, and the press sound plays only when
        // the press-down check is true.
        SetTouched(isElementActivated());

        if (isElementPressDown())
        {
            PlaySound();
        }
    }

    public virtual void PlaySound()
    {
        audioManager.PlayFx(soundOnPressed, this.gameObject, true);
    }

    /// <summary>
    /// Changes are decided from the previous isTouched, which is stored last. Gaining touch
    /// enlarges the text and sets the active color. Losing touch while selected keeps it enlarged
    /// with the selected color. Losing touch otherwise restores the size and the idle color.
    /// Staying untouched only resets the size, and staying touched changes nothing.
    /// </summary>
    public virtual void SetTouched(bool touched)
    {
        if (touched)
        {
            if (!isTouched)
            {
                textMesh.font = textManager.GetSelectedLanguageFont();
                textMesh.GetComponent<Renderer>().material = textManager.GetSelectedLanguageFontMaterial();

                UpdateSize(true);
                textMesh.GetComponent<Renderer>().material.color = colorWhenActive;
            }
        }
        else if (isTouched && isSelected)
        {
            textMesh.font = textManager.GetSelectedLanguageFont();
            textMesh.GetComponent<Renderer>().material = textManager.GetSelectedLanguageFontMaterial();

            UpdateSize(true);
            textMesh.GetComponent<Renderer>().material.color = colorWhenSelected;
        }
        else if (isTouched)
        {
            textMesh.font = textManager.GetSelectedLanguageFont();
            textMesh.GetComponent<Renderer>().material = textManager.GetSelectedLanguageFontMaterial();

            UpdateSize(false);
            textMesh.GetComponent<Renderer>().material.color = colorWhenNotActive;
        }
        else
        {
            UpdateSize(false);
        }
        isTouched = touched;
    }
    /// <summary>
    /// While touched, no visuals change but isSelected is still recorded, so a later
    /// SetTouched(false) can show the selected look.
    /// </summary>
    public virtual void SetSelected(bool selected)
    {
        if (!isTouched)
        {
            if (selected)
            {
                if (!isSelected)
                {
                    textMesh.font = textManager.GetSelectedLanguageFont();
                    textMesh.GetComponent<Renderer>().material = textManager.GetSelectedLanguageFontMaterial();

                    UpdateSize(true);
                    textMesh.GetComponent<Renderer>().material.color = colorWhenSelected;
                }
            }
            else if (isSelected)
            {
                textMesh.font = textManager.GetSelectedLanguageFont();
                textMesh.GetComponent<Renderer>().material = textManager.GetSelectedLanguageFontMaterial();

                UpdateSize(false);
                textMesh.GetComponent<Renderer>().material.color = colorWhenNotActive;
            }
        }

        isSelected = selected;
    }
}
