using UnityEngine;

public class VD_HudElementShyphonithMinigame : VD_HudElement
{
}
