/*
 * Switches the object's mesh between a selected and a non-selected variant, then refreshes the
 * inherited quad to match.
 */
using UnityEngine;

public class VD_HudWorldSelector : VD_HudElementTextured
{
    public Mesh selectedMesh;
    public Mesh nonSelectedMesh;
    public int world;

    MeshFilter m;

    public override void Initialize()
    {
        base.Initialize();
        // Cached here, so SetSelected throws a null reference if it runs before Initialize.
        m = GetComponent<MeshFilter>();
    }

    public void SetSelected(bool selected)
    {
        if (selected)
        {
            m.sharedMesh = selectedMesh;
        }
        else
        {
            m.sharedMesh = nonSelectedMesh;
        }
        // Recomputed because the two meshes can differ in size.
        meshDimensions = CalculateMeshDimensions();
        RecalculateHudQuad();
    }


}
