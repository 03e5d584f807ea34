using System.Collections.Generic;
using UnityEngine;

// The paint layer: the strokes (VD_Paint meshes from the brush manager's pool) laid on the terrains, each with its
// terrain, and the removing quads that fly to the colour bar when paint is taken away
public class VD_TerrainPainter : MonoBehaviour
{
	public int paintLayer;

	private VD_BrushManager brushManager;
	private float removingSpeed;
	private float removingDistance;
	private int nextPaintId;
	// the strokes and removing quads; the terrain each stroke is on (null for removing quads)
	private List<VD_Paint> paintings = new List<VD_Paint>();
	private List<VD_Terrain> paintingTerrains = new List<VD_Terrain>();
	private VD_Paint currentStroke;

	public void InitializeTerrainPainter(VD_BrushManager brushManager, VD_Terrain terrain, VD_PhysicsManager physicsManager, float removingSpeed, float removingDistance, bool b, int firstPaintId)
	{
		this.brushManager = brushManager;
		this.removingSpeed = removingSpeed;
		this.removingDistance = removingDistance;
		nextPaintId = firstPaintId;
		DeletePaintings();
	}

	VD_Paint NewPainting(TerrainColor color, VD_Terrain terrain)
	{
		VD_Paint paint = brushManager.GetPaintFromPoolOrCreateNewOne();
		paint.Initialize(color, nextPaintId++, removingDistance);
		paint.GetComponent<Renderer>().sharedMaterial = brushManager.GetBrushFromColor(color).GetMaterial();
		paintings.Add(paint);
		paintingTerrains.Add(terrain);
		return paint;
	}

	// Lays one brush quad of a stroke on the terrain; a new stroke starts on a new touch, another terrain or colour, or a full one
	public void PaintQuad(VD_Terrain terrain, TerrainColor color, Vector3 center, float width, float height, bool newStroke)
	{
		int index = paintings.IndexOf(currentStroke);
		if (newStroke || index < 0 || paintingTerrains[index] != terrain || currentStroke.color != color || currentStroke.GetPaintCount() >= brushManager.maxPaintsPerObject)
		{
			currentStroke = NewPainting(color, terrain);
		}
		currentStroke.AddQuad(true, false, null, center.x - width * 0.5f, center.y - height * 0.5f, brushManager.GetCurrentBrushZ(false), width, height, 0f, 0f, 1f, 1f, true);
		currentStroke.UpdateMesh();
		brushManager.IncrBrushZ();
	}

	// Takes away the quads of the terrain's strokes centred inside the eraser, then lays the colour of the
	// strokes left there again on the terrain (the eraser gave the pixels their own colour). Returns the quads removed.
	public int ErasePaintings(VD_Terrain terrain, VD_Quad eraser)
	{
		int removed = 0;
		float radius = Mathf.Min(eraser.width, eraser.height) * 0.5f;
		for (int k = 0; k < paintings.Count; k++)
		{
			if (paintingTerrains[k] == terrain && !paintings[k].IsEmpty() && paintings[k].QuadOverlapsBounds(eraser))
			{
				removed += paintings[k].RemoveGeometryInsideQuad(eraser, true, radius, null, false, false, TerrainColor.Black);
			}
		}
		for (int k = 0; k < paintings.Count; k++)
		{
			if (paintingTerrains[k] == terrain && !paintings[k].IsEmpty() && paintings[k].QuadOverlapsBounds(eraser))
			{
				paintings[k].Repaint(terrain.worldToTerrainPixelFactor, terrain.GetQuad(), ref terrain.terrainReader);
			}
		}
		return removed;
	}

	// A quad of taken paint that flies to the colour bar
	public void PaintRemovingQuad(TerrainColor color, bool doRecentVertexAnimation, Vector3 position, Transform colorBarTransform)
	{
		float size = brushManager.brushWidth;
		NewPainting(color, null).AddQuad(doRecentVertexAnimation, true, colorBarTransform, position.x - size * 0.5f, position.y - size * 0.5f, position.z, size, size, 0f, 0f, 1f, 1f, true);
	}

	public void ApplyChanges()
	{
		foreach (VD_Paint paint in paintings)
		{
			paint.UpdateMesh();
		}
	}

	// Paint animations; paintings left empty go back to the pool
	public void UpdatePaintings()
	{
		for (int k = paintings.Count - 1; k >= 0; k--)
		{
			VD_Paint paint = paintings[k];
			paint.UpdatePaintings(removingSpeed);
			if (paint.IsEmpty() && paint != currentStroke)
			{
				paint.Release();
				paintings.RemoveAt(k);
				paintingTerrains.RemoveAt(k);
			}
		}
	}

	public void DeletePaintings()
	{
		foreach (VD_Paint paint in paintings)
		{
			if (paint != null)
			{
				paint.ClearGeometry();
				paint.Release();
			}
		}
		paintings.Clear();
		paintingTerrains.Clear();
		currentStroke = null;
	}

	public bool IsEmpty()
	{
		foreach (VD_Paint paint in paintings)
		{
			if (!paint.IsEmpty())
			{
				return false;
			}
		}
		return true;
	}
}
