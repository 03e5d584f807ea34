using UnityEngine;

public class VD_HudMenuCounterMinigame : VD_HudText
{
}
