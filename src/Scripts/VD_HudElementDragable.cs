using UnityEngine;

public class VD_HudElementDragable : VD_HudElementTextured
{
}
