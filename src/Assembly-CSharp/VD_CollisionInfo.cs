/*
 * Per-side collision records of a movable body, cleared and refilled by each Step.
 */
using UnityEngine;

public class VD_CollisionInfo
{
	public VD_CollisionSideInfo Floor = new VD_CollisionSideInfo();
	public VD_CollisionSideInfo Roof = new VD_CollisionSideInfo();
	public VD_CollisionSideInfo Left = new VD_CollisionSideInfo();
	public VD_CollisionSideInfo Right = new VD_CollisionSideInfo();
}
