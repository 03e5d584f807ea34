/*
 * Renders with the world's shared paint material. The material is assigned when a level starts if
 * none is set, and cleared when the level ends so the next level fetches its own.
 */
using UnityEngine;

public class VD_LogicParticlePaint : VD_LogicParticle
{
	public override void InitializeLevel()
	{
		base.InitializeLevel();
		if (base.GetComponent<Renderer>().sharedMaterial == null)
		{
			base.GetComponent<Renderer>().sharedMaterial = this.gameWorldManager.GetWorldPaintParticleMaterial();
		}
	}

	public override void EndLevel()
	{
		base.EndLevel();
		base.GetComponent<Renderer>().sharedMaterial = null;
	}
}
