/*
 * Subclasses VD_HudElementTextured without adding any members, so it behaves exactly like its
 * base.
 */
using UnityEngine;

public class VD_HudWaitingForPurchase : VD_HudElementTextured
{

}
