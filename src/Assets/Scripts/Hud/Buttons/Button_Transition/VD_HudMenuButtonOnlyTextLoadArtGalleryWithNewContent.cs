/*
 * Text button that loads the art gallery level and shows a NewContent marker placed per language.
 * When added to the hud, it is blocked unless an art gallery item is unlocked outside the demo.
 * Blocked text is drawn in BlockedColor, the button isn't touchable, and touched/selected changes
 * only reapply the blocked style once. When unblocked, it behaves like the base load-level text
 * button and shows the marker while unviewed gallery items remain. The marker is repositioned on
 * every add, so a language change between visits moves it.
 */
using UnityEngine;

public class VD_HudMenuButtonOnlyTextLoadArtGalleryWithNewContent : VD_HudMenuButtonOnlyTextLoadLevel
{ 
    private GameObject mNewContent;
    /// <summary>
    /// Filled from the singletons in Initialize, after base.Initialize has run.
    /// </summary>
    private VD_GameWorldManager mWorldManager = null;
    private VD_TextManager mTextManager = null;
    private bool mBlocked = false;
    private bool mHasBlocked = false;

    /// <summary>
    /// Horizontal local offsets for the marker, one per language, picked by
    /// GetNewContentDisplacement.
    /// </summary>
    public float newContentDisplacementEnglish;
    public float newContentDisplacementSpanish;
    public float newContentDisplacementCatalan;
    public float newContentDisplacementItalian;
    public float newContentDisplacementFrench;
    public float newContentDisplacementGerman;
    public float newContentDisplacementRussian;
    public float newContentDisplacementInternet;
    public float newContentDisplacementKorean;
    public float newContentDisplacementChinese;
    public float newContentDisplacementJapanese;
    public float newContentDisplacementPolish;

    /// <summary>
    /// Colour applied to the text material while the button is blocked.
    /// </summary>
    public Color BlockedColor = new Color(.22f, .22f, .22f, 1f);
    public float newContentDisplacementGalician = -57f;

    public override void Initialize()
    {
        base.Initialize();

        this.mWorldManager = VD_GameWorldManager.Instance;
        this.mTextManager = VD_TextManager.Instance;
        this.mNewContent = this.transform.FindChild("NewContent").gameObject;
    }

    /// <summary>
    /// Vertical offset for the marker: 0 for Polish, Japanese, Korean and Russian, and 3 for every
    /// other language.
    /// </summary>
    float GetNewContentDisplacementY()
    {
        switch(mTextManager.GetSelectedLanguage())
        { 
            case Language.Polish:
                return 0f;

            case Language.Japanese:
                return 0f;

            case Language.Korean:
                return 0f;

            case Language.Russian:
                return 0f;

            default:
                return 3f;
        }
    }

    /// <summary>
    /// Maps the selected language to its inspector offset. A language without a case falls back to
    /// the English value, so a selected Galician returns newContentDisplacementGalician (default
    /// -57).
    /// </summary>
    float GetNewContentDisplacement()
    {
        switch(mTextManager.GetSelectedLanguage())
        { 
            case Language.Catalan:
                return this.newContentDisplacementCatalan;

            case Language.English:
                return this.newContentDisplacementEnglish;

            case Language.French:
                return this.newContentDisplacementFrench;

            case Language.German:
                return this.newContentDisplacementGerman;

            case Language.Internet:
                return this.newContentDisplacementInternet;

            case Language.Italian:
                return this.newContentDisplacementItalian;

            case Language.Russian:
                return this.newContentDisplacementRussian;

            case Language.Spanish:
                return this.newContentDisplacementSpanish;

            case Language.Polish:
                return this.newContentDisplacementPolish;

            case Language.Korean:
                return this.newContentDisplacementKorean;

            case Language.Japanese:
                return this.newContentDisplacementJapanese;

            case Language.Chinese:
                return this.newContentDisplacementChinese;

            case Language.Galician:
                return this.newContentDisplacementGalician;
            
            default:
                return this.newContentDisplacementEnglish;
        }
    }

    /// <summary>
    /// One-shot blocking: while blocked, the first touched or selected change reapplies the blocked
    /// style and later ones are ignored. The text therefore never switches to touched or selected
    /// visuals.
    /// </summary>
    override public void SetTouched(bool touched)
    {
        if(this.mBlocked)
        {
            if(!this.mHasBlocked)
            {
                this.mHasBlocked = true;
                this.SetBlockedText();
            }
        }
        else
        {
            base.SetTouched(touched);
        }
    }   

    override public void SetSelected(bool selected)
    {
        if(this.mBlocked)
        {
            if(!this.mHasBlocked)
            {
                this.mHasBlocked = true;
                this.SetBlockedText();
            }
        }
        else
        {
            base.SetSelected(selected);
        }
    }
    
    /// <summary>
    /// Blocked text is rebuilt here rather than in the base so it can take BlockedColor. The string
    /// comes from the current scene's pack or the custom pack, while font, material and character
    /// size follow the selected language. A missing entry shows ERROR, and the quad is resized to
    /// the new text mesh.
    /// </summary>
    public override void UpdateText()
    {
        if(this.mBlocked)
        {
            if(!this.doNotLoadText)
            { 
                if(!this.useCustomTextPack)
                {
                    this.textToWrite = this.textManager.GetText(Application.loadedLevelName, this.textID);
                }
                else
                { 
                    this.textToWrite = this.textManager.GetText(this.textPackID, this.textID);
                }

                this.textMesh.font = this.textManager.GetSelectedLanguageFont();
                this.textMesh.GetComponent<Renderer>().material = this.textMesh.font.material;
                this.textMesh.characterSize = this.textManager.GetSelectedLanguageSizeFactor();
                this.textMesh.GetComponent<Renderer>().material.color = BlockedColor;

                if(this.textToWrite != null)
                    this.SetText(this.textToWrite.GetText());
                else
                    this.SetText("ERROR");

                this.meshDimensions = this.CalculateMeshDimensions();
                this.RecalculateHudQuad();
            }
        }
        else
        { 
            base.UpdateText();
        }
    }

    /// <summary>
    /// Restyles the text as blocked without reloading its string. Unlike UpdateText, it takes the
    /// material from the text manager rather than from the font.
    /// </summary>
    void SetBlockedText()
    {
        this.textMesh.font = this.textManager.GetSelectedLanguageFont();
        this.textMesh.GetComponent<Renderer>().material = this.textManager.GetSelectedLanguageFontMaterial();
        this.textMesh.GetComponent<Renderer>().material.color = BlockedColor;
    }

    override public void OnAddedToHudManager()
    { 
        base.OnAddedToHudManager();

        // Both branches place the marker at the selected language's offsets while keeping its z;
        // only this unblocked branch can make it visible.
        if(this.mWorldManager.GetUnlockedArtGalleryCount() > 0 && !this.mWorldManager.isDemo)
        {   
            this.mNewContent.transform.localPosition = new Vector3(this.GetNewContentDisplacement(), GetNewContentDisplacementY(), this.mNewContent.transform.localPosition.z);

            if(this.mWorldManager.GetUnviewedArtGalleryCount() > 0)
            {
                this.mNewContent.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                this.mNewContent.GetComponent<Renderer>().enabled = false;
            }

            // Unblocked: mHasBlocked is set true so no blocked restyle is pending.
            this.mBlocked = false;
            this.mHasBlocked = true;
            this.isTouchable = true;
        }
        else
        {
            // Blocked: arms the one-time restyle for the next SetTouched or SetSelected call.
            this.mHasBlocked = false;
            this.mBlocked = true;
            this.isTouchable = false;

            this.mNewContent.transform.localPosition = new Vector3(this.GetNewContentDisplacement(), GetNewContentDisplacementY(), this.mNewContent.transform.localPosition.z);
            this.mNewContent.GetComponent<Renderer>().enabled = false;
        }
    }

    override public void OnRemovedFromHudManager()
    {
        base.OnRemovedFromHudManager();

        this.mNewContent.GetComponent<Renderer>().enabled = false;
    }
}
