/*
 * Toggle that opens and closes a group of three share buttons (rate, Facebook, Twitter), which are
 * added to and removed from the hud by name. mPulsado records whether the group is open. The mesh
 * shows touchedMesh while the group is open or the button is held, and normalMesh otherwise.
 * SetTouched and SetSelected are empty overrides, so the base touched/selected visuals never apply
 * and ApplyHudElementEffects alone decides the mesh.
 */
using UnityEngine;

public class VD_HudButtonShare : VD_HudButton
{
    private bool mPulsado = false;

    public override void Initialize()
    {
        base.Initialize();
    }

    override public void Reset()
    {
        base.Reset();

        // Reset returns the toggle to its closed state with the normal mesh.
        this.mPulsado = false;
        this.meshFilter.sharedMesh = normalMesh;
    }

    override public void SetTouched(bool touched)
    {
        //No tiene botón tocado
    }

    override public void SetSelected(bool selected)
    {
        //No tiene botón seleccionado
    }

    public override void ApplyHudElementEffects()
    {
        base.ApplyHudElementEffects();

        // Each release flips mPulsado: when closed it adds the three elements, and when open it
        // removes them.
        if(this.isElementPressUpAndFingerReleased())
        {
            if(!this.mPulsado)
            {
                this.hudManager.AddHudElement("RateApplicationButton");
                this.hudManager.AddHudElement("FacebookButton");
                this.hudManager.AddHudElement("TwitterButton");

                meshFilter.sharedMesh = this.touchedMesh;
            }
            else
            {
                this.hudManager.RemoveHudElement("RateApplicationButton");
                this.hudManager.RemoveHudElement("FacebookButton");
                this.hudManager.RemoveHudElement("TwitterButton");

                meshFilter.sharedMesh = this.normalMesh;
            }

            this.mPulsado = !this.mPulsado;
        }
        else if(this.isElementActivated())
        {
            meshFilter.sharedMesh = this.touchedMesh;
        }
        else 
        {
            // With no press in progress the mesh follows mPulsado, so an open group keeps the
            // button looking pressed.
            if(!this.mPulsado)
            {
                meshFilter.sharedMesh = this.normalMesh;
            }
            else
            {
                meshFilter.sharedMesh = this.touchedMesh;
            }
        }
    }
}
