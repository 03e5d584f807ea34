/*
 * Language picker button. Releasing a finger on it makes its language the text manager's selected
 * language, then moves the menu out of the active language-selection state to the matching next
 * menu. Its look is one of four meshes chosen by two independent flags, touched and selected.
 * Every real change of either flag swaps the mesh and recomputes the hud quad from the new mesh's
 * size. Reset can take the Internet-language button out of the hud while that language is still
 * locked.
 */
using UnityEngine;

public class VD_HudButtonSelectLanguage : VD_HudButton
{ 
    public Language language;

    private VD_MenuManager menuManager = null;
    protected VD_TextManager textManager = null;
    protected VD_GameWorldManager gameWorldManager = null;
    private VD_HudButtonSelectLanguage[] languageToggles = null;
    private GameObject selected;

    /// <summary>
    /// One mesh for each combination of touched and selected. A null entry still gets assigned to
    /// the filter, but the dimension recalculation is skipped.
    /// </summary>
    public Mesh touchedNotSelected = null;
    public Mesh touchedSelected = null;
    public Mesh normalNotSelected = null;
    public Mesh normalSelected = null;

    private bool mInit = false;

    /// <summary>
    /// Starts from the normal, not-selected mesh; when none is assigned, the renderer is turned off
    /// instead.
    /// </summary>
    protected override void SetInitialMeshAndDimensions()
    { 
        if(this.normalNotSelected != null)
        {   
            this.meshFilter.sharedMesh = this.normalNotSelected;
        }
        else
        {
            this.GetComponent<Renderer>().enabled = false;
        }
    }

    public override void Initialize()
    {
        menuManager = VD_MenuManager.Instance;
        textManager = VD_TextManager.Instance;
        gameWorldManager = VD_GameWorldManager.Instance;
 
        // Collects every active VD_HudButtonSelectLanguage in the scene, this one included.
        // FindObjectsOfType skips inactive objects, so the array reflects what is active when
        // Initialize runs.
        object[] objects = FindObjectsOfType(typeof(VD_HudButtonSelectLanguage));

        languageToggles = new VD_HudButtonSelectLanguage[objects.Length];

        int i = 0;
        foreach(object obj in objects)
        { 
            languageToggles[i] = (VD_HudButtonSelectLanguage)obj;
            ++i;
        }

        base.Initialize();
    }

    override public void Reset()
    { 
        base.Reset();  

        // The Internet language entry is removed from the hud by name on every reset until the
        // text manager reports it unlocked.
        if (language == Language.Internet && !textManager.HasUnlockedInternetLanguage())
        {
            hudManager.RemoveHudElement(this.name);
        }

        mInit = false;
    }

    override public void OnAddedToHudManager()
    { 
        base.OnAddedToHudManager();

        // The Russian button's mRightHudElement is cleared under the same locked condition that
        // makes Reset remove the Internet button.
        if (language == Language.Russian && !textManager.HasUnlockedInternetLanguage())
        {
            this.mRightHudElement = null;
        }
    }

    override public void OnRemovedFromHudManager()
    {
        base.OnRemovedFromHudManager();
    }

    override public void SetTouched(bool touched)
    { 
        if(touched)
        {
            // The mesh only changes on a real transition of isTouched, and the selected flag picks
            // the variant. Example: selected and untouched, SetTouched(true) shows
            // touchedSelected, then SetTouched(false) returns to normalSelected.
            if(!this.isTouched)
            { 
                if(this.isSelected)
                {
                    this.meshFilter.sharedMesh = this.touchedSelected;
                }
                else
                {
                    this.meshFilter.sharedMesh = this.touchedNotSelected;
                }

                if(this.meshFilter.sharedMesh != null)
                { 
                    this.meshDimensions = this.CalculateMeshDimensions();
                    this.RecalculateHudQuad();
                }
            }
        } 
        else
        {
            if(this.isTouched)
            {
                this.meshFilter.sharedMesh = this.isSelected ? this.normalSelected : this.normalNotSelected;

                if(this.meshFilter.sharedMesh != null)
                { 
                    this.meshDimensions = this.CalculateMeshDimensions();
                    this.RecalculateHudQuad();
                }
            }
        }

        // Stored after the mesh choice because the branches above compare against the old value.
        this.isTouched = touched;
    }

    /// <summary>
    /// Mirror of SetTouched with the roles swapped: when selection changes, the current touched
    /// flag picks between the touched and normal variants.
    /// </summary>
    override public void SetSelected(bool aSelected)
    { 
        if(aSelected)
        {
            if(!this.isSelected)
            {
                if(this.isTouched)
                {
                    this.meshFilter.sharedMesh = this.touchedSelected;
                }
                else
                {
                    this.meshFilter.sharedMesh = this.normalSelected;
                }

                if(this.meshFilter.sharedMesh != null)
                { 
                    this.meshDimensions = this.CalculateMeshDimensions();
                    this.RecalculateHudQuad();
                }
            }
        }
        else
        {
            if(this.isSelected)
            {
                if(this.isTouched)
                {
                    this.meshFilter.sharedMesh = this.touchedNotSelected;
                }
                else
                { 
                    this.meshFilter.sharedMesh = this.normalNotSelected;
                }

                if(this.meshFilter.sharedMesh != null)
                { 
                    this.meshDimensions = this.CalculateMeshDimensions();
                    this.RecalculateHudQuad();
                }
            }
        }

        this.isSelected = aSelected;
    }   

    public override void ApplyHudElementEffects()
    {
        base.ApplyHudElementEffects();

        // Selection and the state change happen on release, not on press.
        if(this.isElementPressUpAndFingerReleased())
        {
            if(textManager.GetSelectedLanguage() != this.language)
            {
                textManager.SetSelectedLanguage(this.language);
            }

            // Each language-selection state goes to its own follow-up menu: first-time to the main
            // menu, the pause variant to pause settings, and the plain one to settings. Any other
            // state is left unchanged.
            if(this.menuManager.GetGameState() == GameState.SelectLanguageFirstTime)
            {
                this.menuManager.SetGameState(GameState.MainMenu);
            }
            else if(this.menuManager.GetGameState() == GameState.SelectLanguagePause)
            {
                this.menuManager.SetGameState(GameState.PauseSettingsMenu);
            }
            else if(this.menuManager.GetGameState() == GameState.SelectLanguage)
            {
                this.menuManager.SetGameState(GameState.SettingsMenu);
            }
        } 
    }

    /// <summary>
    /// Sets only the mesh, without updating isTouched or isSelected and without recomputing the
    /// quad dimensions.
    /// </summary>
    public void SetNormalNotSelected()
    {
        this.meshFilter.sharedMesh = this.normalNotSelected;
    }
}
