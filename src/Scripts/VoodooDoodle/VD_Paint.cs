/*
 * Keeps a dynamic mesh of textured paint quads in CPU-side lists and pushes them to the
 * MeshFilter's shared mesh. AddQuad appends four vertices, four UVs and six triangle indices per
 * quad, and it can start a grow-in animation that the per-frame UpdatePaintings shrinks back. The
 * removal methods never delete vertices. They set a quad's z to brushManager.removedBrushZ,
 * sometimes after a slide toward an erase point, and count those vertices until the whole mesh can
 * be cleared. PreInitialize must run first, then Initialize for each use; Release and
 * AvailableForUse expose a reuse flag that Initialize clears.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Both components are required because geometry is written into the MeshFilter's sharedMesh and
/// SetVisible toggles the Renderer.
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class VD_Paint : MonoBehaviour
{
	/// <summary>
	/// Filter whose sharedMesh receives every upload; it is set in PreInitialize, so no geometry
	/// method works before that call.
	/// </summary>
	protected MeshFilter m;

    /// <summary>
    /// Source of truth for geometry; grows by four per quad and is only shrunk by ClearGeometry, so
    /// removed quads stay here with z set to removedBrushZ.
    /// </summary>
    protected List<Vector3> verticesList;
    /// <summary>
    /// One UV per vertex, kept in step with verticesList.
    /// </summary>
    protected List<Vector2> uvList;
    /// <summary>
    /// Six indices per quad laid out as (v1,v3,v2,v3,v1,v0) of that quad, so for a quad starting at
    /// i, entries i, i+1, i+2 and i+5 are its four distinct corners, and i+2 (top right) with i+5
    /// (bottom left) give its centre.
    /// </summary>
    protected List<int> trianglesList;
    /// <summary>
    /// Vertex indices queued for the slide-out animation, parallel to removingVerticesErasePoint; a
    /// vertex is queued at most once.
    /// </summary>
    protected List<int> removingVertices;
    protected List<Transform> removingVerticesErasePoint;
    /// <summary>
    /// Vertices of quads still shrinking from their enlarged start size, in groups of four (v0 to
    /// v3 of one quad); recentVerticesExtraSize holds the remaining extra half-size of each group.
    /// </summary>
    protected List<int> recentVertices;
    protected List<Vector2> recentVerticesExtraSize;
    /// <summary>
    /// Flat list of (first, last) triangle-list index pairs; each pair spans consecutive quads
    /// added with isNewPack false, and those quads are removed together.
    /// </summary>
    protected List<int> paintPacks;
    /// <summary>
    /// Number of AddQuad calls since the last clear; removals do not lower it.
    /// </summary>
    protected int paintCount;
    /// <summary>
    /// Vertices moved to removedBrushZ; UpdateRemovePaintings, while it has queued vertices, clears
    /// the geometry once this is at least verticesList.Count.
    /// </summary>
    protected int removedVerticesCount;

    protected VD_BrushManager brushManager;
    protected VD_GameWorldManager gameWorldManager;

	public TerrainColor color;

	/// <summary>
	/// True after ClearGeometry until the next AddQuad.
	/// </summary>
	protected bool isEmpty;
	
	protected int id;

	/// <summary>
	/// Cached result of GetLastPaintedQuad, returned unchanged while there are fewer than three
	/// vertices.
	/// </summary>
	protected VD_Quad lastPaintedQuad;

	/// <summary>
	/// Dirty flags set by AddQuad and consumed by UpdateMesh; removal and grow-in code upload
	/// vertices directly instead.
	/// </summary>
	protected bool hasChangedVertices;
    protected bool hasChangedUVs;
    protected bool hasChangedTriangles;

    /// <summary>
    /// Set when any quad is marked removed; reset by ClearGeometry and Initialize.
    /// </summary>
    protected bool erasedAPainting;

	/// <summary>
	/// Distance short of the erase point at which a sliding vertex counts as arrived, see
	/// HasReachedEnd.
	/// </summary>
	private float removingDistance;
	
	private bool availableForUse;

    /// <summary>
    /// Allocates the lists, caches the filter and the two manager singletons, and marks the
    /// component free. It must come before Initialize, because ClearGeometry needs the lists and
    /// the filter.
    /// </summary>
    public void PreInitialize()
    {
		verticesList = new List<Vector3>();
        uvList = new List<Vector2>();
        trianglesList = new List<int>();
        paintPacks = new List<int>();
        removingVertices = new List<int>();
        removingVerticesErasePoint = new List<Transform>();
        recentVertices = new List<int>();
        recentVerticesExtraSize = new List<Vector2>();

        m = GetComponent<MeshFilter>();
		
		brushManager = VD_BrushManager.Instance;
        gameWorldManager = VD_GameWorldManager.Instance;

		Release();
    }

	public void Release()
	{
		availableForUse = true;
	}

	public bool AvailableForUse()
	{
		return availableForUse;
	}

	/// <summary>
	/// Claims the component, stores colour, id and arrival distance, and wipes any geometry left
	/// from a previous use.
	/// </summary>
	public virtual void Initialize(TerrainColor paintColor, int paintId, float removingDistanceRadium)
	{
		availableForUse = false;

		color = paintColor;
		
		removingDistance = removingDistanceRadium;
		id = paintId;
		
		ClearGeometry();

		erasedAPainting = false;
	}

    public int GetId()
    {
        return id;
    }
	
	/// <summary>
	/// Hides or shows the renderer without touching the geometry.
	/// </summary>
	public void SetVisible(bool visible)
	{
		GetComponent<Renderer>().enabled = visible;
	}
	
	public int GetPaintCount()
	{
		return paintCount;
	}

	/// <summary>
	/// Returns true as soon as any vertex lies within radius of position. The distance is
	/// three-dimensional and removed vertices are still in the list, so their z of removedBrushZ
	/// takes part in the test.
	/// </summary>
	public bool IsPainted(Vector3 position, float radius)
	{
		bool result = false;

		for (int i = 0; i < verticesList.Count && !result; i++)
		{
			float distance = Vector3.Distance(verticesList[i], position);
			
			result = distance <= radius;
		}
		
		return result;
	}

	/// <summary>
	/// Mesh bounds are recalculated only in UpdateMesh and ClearGeometry, so this sees the geometry
	/// as of the last such call, removed vertices included.
	/// </summary>
	public bool QuadOverlapsBounds(VD_Quad quadToTest, float marginX, float marginY)
	{
		return quadToTest.Overlaps(m.sharedMesh.bounds, marginX, marginY);
	}

	public bool QuadOverlapsBounds(VD_Quad quadToTest)
	{
		return quadToTest.Overlaps(m.sharedMesh.bounds, 0, 0);
	}

	public bool IsEmpty()
	{
		return isEmpty;
	}
	
	/// <summary>
	/// Tells whether a vertex moving along direction has passed a point removingDistance before the
	/// erase point on every axis, and an axis with zero direction counts as reached. Example: erase
	/// point at x 0, direction (1,0,0) and removingDistance 0.5 give endPoint x -0.5, so the vertex
	/// arrives once its x exceeds -0.5. A zero direction makes all three axes reached at once.
	/// </summary>
	private bool HasReachedEnd(Vector3 erasePoint, Vector3 vertex, Vector3 direction)
	{
		bool xReached;
		bool yReached;
		bool zReached;

		Vector3 endPoint = erasePoint - (direction * removingDistance);

		xReached = (direction.x < 0 && vertex.x < endPoint.x) || (direction.x > 0 && vertex.x > endPoint.x) || (direction.x == 0);
		yReached = (direction.y < 0 && vertex.y < endPoint.y) || (direction.y > 0 && vertex.y > endPoint.y) || (direction.y == 0);
		zReached = (direction.z < 0 && vertex.z < endPoint.z) || (direction.z > 0 && vertex.z > endPoint.z) || (direction.z == 0);

		return xReached && yReached && zReached;
	}

	/// <summary>
	/// Moves every queued vertex toward its erase point in the XY plane at removePaintingsSpeed
	/// units per second. Arrived vertices get z removedBrushZ, leave both parallel queues and are
	/// counted, and i is decremented so the element shifted into slot i is not skipped.
	/// </summary>
	public void UpdateRemovePaintings(float removePaintingsSpeed)
	{
		if (removingVertices.Count > 0)
		{
			for (int i = 0; i < removingVertices.Count; i++)
			{
				int vertexIndex = removingVertices[i];

                // Vertices already at removedBrushZ, such as those marked by RemoveQuadInsidePack,
                // are left in the queue untouched.
                if (verticesList[vertexIndex].z != brushManager.removedBrushZ)
                {
				    Vector3 direction = removingVerticesErasePoint[i].position - verticesList[vertexIndex];
                    // z is cleared before normalising so the speed applies to XY movement only. If
                    // the vertex sits on the erase point, the vector normalises to zero, the
                    // vertex does not move and HasReachedEnd reports arrival.
                    direction.z = 0;
                    direction.Normalize();
				    direction.z = 0;
				    verticesList[vertexIndex] = verticesList[vertexIndex] + (direction * removePaintingsSpeed * Time.deltaTime);
    				
				    if (HasReachedEnd(removingVerticesErasePoint[i].position, verticesList[vertexIndex], direction))
				    {
					    verticesList[vertexIndex] = new Vector3(verticesList[vertexIndex].x, verticesList[vertexIndex].y, brushManager.removedBrushZ);
                        
					    removingVertices.RemoveAt(i);
					    removingVerticesErasePoint.RemoveAt(i);
					    i--;
					    removedVerticesCount++;
				    }
                }
			}

			// Once every vertex has been removed, the whole mesh is cleared instead of uploaded.
			if (removedVerticesCount < verticesList.Count)
			{
				m.sharedMesh.vertices = verticesList.ToArray();
			}
			else
			{
				ClearGeometry();
			}
		}
	}

    /// <summary>
    /// Moves the left vertices (v0, v3) right and the right vertices (v1, v2) left by incr, which
    /// narrows the quad by 2*incr around its centre. i is the group's first slot in recentVertices.
    /// </summary>
    private void DecreaseSizeX(int i, int sizeIndex, float incr)
    {
        verticesList[recentVertices[i]] = new Vector3(verticesList[recentVertices[i]].x+incr, verticesList[recentVertices[i]].y, verticesList[recentVertices[i]].z);
        verticesList[recentVertices[i + 1]] = new Vector3(verticesList[recentVertices[i + 1]].x-incr, verticesList[recentVertices[i + 1]].y, verticesList[recentVertices[i + 1]].z);
        verticesList[recentVertices[i + 2]] = new Vector3(verticesList[recentVertices[i + 2]].x-incr, verticesList[recentVertices[i + 2]].y, verticesList[recentVertices[i + 2]].z);
        verticesList[recentVertices[i + 3]] = new Vector3(verticesList[recentVertices[i + 3]].x+incr, verticesList[recentVertices[i + 3]].y, verticesList[recentVertices[i + 3]].z);
    }

    /// <summary>
    /// Raises the bottom vertices (v0, v1) and lowers the top ones (v2, v3) by incr, shortening the
    /// quad by 2*incr.
    /// </summary>
    private void DecreaseSizeY(int i, int sizeIndex, float incr)
    {
        verticesList[recentVertices[i]] = new Vector3(verticesList[recentVertices[i]].x, verticesList[recentVertices[i]].y+incr, verticesList[recentVertices[i]].z);
        verticesList[recentVertices[i + 1]] = new Vector3(verticesList[recentVertices[i + 1]].x, verticesList[recentVertices[i + 1]].y+incr, verticesList[recentVertices[i + 1]].z);
        verticesList[recentVertices[i + 2]] = new Vector3(verticesList[recentVertices[i + 2]].x, verticesList[recentVertices[i + 2]].y-incr, verticesList[recentVertices[i + 2]].z);
        verticesList[recentVertices[i + 3]] = new Vector3(verticesList[recentVertices[i + 3]].x, verticesList[recentVertices[i + 3]].y-incr, verticesList[recentVertices[i + 3]].z);
    }

    /// <summary>
    /// Fraction of the remaining extra size removed per second; subclasses may override it.
    /// </summary>
    protected virtual float GetDecreaseSpeed()
    {
        return brushManager.recentAddedDecreaseSpeed;
    }

    /// <summary>
    /// Shrinks each growing quad toward its real size. Every frame removes delta = speed*deltaTime
    /// times the remaining extra size, so the shrink slows near the end. When that step is below
    /// minRecentPaintedIncr or would overshoot, the rest is taken at once. Example: an extra size
    /// of 0.2 with delta 0.1 removes 0.02, leaving 0.18.
    /// </summary>
    public virtual void UpdateRecentVertex()
    {
        if (recentVertices.Count > 0)
        {
            for (int i = 0; i < recentVertices.Count; i += 4)
            {
                float incr;
                float delta;

                // Groups whose first vertex has been removed are skipped and stay in the list.
                if (verticesList[recentVertices[i]].z != brushManager.removedBrushZ)
                {
                    int sizeIndex = i / 4;

                    delta = GetDecreaseSpeed() * Time.deltaTime;

                    if (recentVerticesExtraSize[sizeIndex].x > 0)
                    {
                        incr = delta * recentVerticesExtraSize[sizeIndex].x;

                        if (Mathf.Abs(incr) < brushManager.minRecentPaintedIncr || recentVerticesExtraSize[sizeIndex].x - incr < 0)
                        {
                            incr = recentVerticesExtraSize[sizeIndex].x;
                        }

                        recentVerticesExtraSize[sizeIndex] = new Vector2(recentVerticesExtraSize[sizeIndex].x - incr, recentVerticesExtraSize[sizeIndex].y);

                        DecreaseSizeX(i, sizeIndex, incr);
                    }

                    if (recentVerticesExtraSize[sizeIndex].y > 0)
                    {
                        incr = delta * recentVerticesExtraSize[sizeIndex].y;

                        if (Mathf.Abs(incr) < brushManager.minRecentPaintedIncr || recentVerticesExtraSize[sizeIndex].y - incr < 0)
                        {
                            incr = recentVerticesExtraSize[sizeIndex].y;
                        }

                        recentVerticesExtraSize[sizeIndex] = new Vector2(recentVerticesExtraSize[sizeIndex].x, recentVerticesExtraSize[sizeIndex].y - incr);

                        DecreaseSizeY(i, sizeIndex, incr);
                    }

                    // When both axes are done, the hook runs first. If it cleared the geometry,
                    // the lists are already empty, so the removal and index rewind are skipped.
                    if (recentVerticesExtraSize[sizeIndex].x <= 0 && recentVerticesExtraSize[sizeIndex].y <= 0)
                    {
                        OnRecentVertexFinished(recentVertices[i]);

                        if (!isEmpty)
                        {
                            recentVerticesExtraSize.RemoveAt(sizeIndex);
                            // Entries are removed from the highest slot down so the earlier
                            // indices stay valid; i -= 4 makes the loop revisit the group that
                            // moved into this slot.
                            recentVertices.RemoveAt(i + 3);
                            recentVertices.RemoveAt(i + 2);
                            recentVertices.RemoveAt(i + 1);
                            recentVertices.RemoveAt(i);

                            i -= 4;
                        }
                    }
                }
            }

            // Uploaded every frame while any group is listed, even when nothing moved.
            m.sharedMesh.vertices = verticesList.ToArray();
        }
    }

    /// <summary>
    /// Called with the first vertex index of a quad whose grow-in finished; empty here.
    /// </summary>
    protected virtual void OnRecentVertexFinished(int vertexWhichFinished)
    {
    }

	/// <summary>
	/// Per-frame step: shrink growing quads, advance slide-outs, then flush whatever AddQuad
	/// flagged.
	/// </summary>
	public virtual void UpdatePaintings(float removePaintingsSpeed)
	{
        UpdateRecentVertex();

		UpdateRemovePaintings(removePaintingsSpeed);

        UpdateMesh();
	}

    /// returns the last painted quad
    public VD_Quad GetLastPaintedQuad()
    {
        // The last vertex (v3, top left) and the one three back (v1, bottom right) are opposite
        // corners of the newest quad. Their midpoint and absolute differences give its centre and
        // size, including any grow-in size still present. With fewer than three vertices, the
        // cached quad is returned.
        if (verticesList.Count > 2)
        {
            Vector3 center = (verticesList[verticesList.Count - 1] + verticesList[verticesList.Count - 3]) * 0.5f;
            float width  = Mathf.Abs(verticesList[verticesList.Count - 1].x - verticesList[verticesList.Count - 3].x);
            float height = Mathf.Abs(verticesList[verticesList.Count - 1].y - verticesList[verticesList.Count - 3].y);

            lastPaintedQuad = new VD_Quad(center, width, height);
        }

        return lastPaintedQuad;
    }

	/// <summary>
	/// Empties the mesh and every list and resets counters and flags. The dirty flags are cleared
	/// because the mesh already matches the empty lists.
	/// </summary>
	public void ClearGeometry()
	{

        m.sharedMesh.Clear();
        m.sharedMesh.RecalculateBounds();

        verticesList.Clear();
        uvList.Clear();
        trianglesList.Clear();
        paintPacks.Clear();
		removingVertices.Clear();
		removingVerticesErasePoint.Clear();
		recentVertices.Clear();
        recentVerticesExtraSize.Clear();
        
        paintCount = 0;
		removedVerticesCount = 0;

        isEmpty = true;
        erasedAPainting = false;
   
        hasChangedVertices = false;
        hasChangedUVs = false;
        hasChangedTriangles = false;
    }

    /// <summary>
    /// Finds the pack whose range contains index and returns its bounds. With no match, both
    /// outputs equal index, so the caller removes just that quad; if several packs match, the last
    /// one wins.
    /// </summary>
    private void GetVertexPack(int index, out int firstTriangleListIndexInPack, out int lastTriangleListIndexInPack)
    {
        firstTriangleListIndexInPack = index;
        lastTriangleListIndexInPack = index;

        for (int i = 0; i < paintPacks.Count; i += 2)
        {
            if (paintPacks[i] <= index && paintPacks[i + 1] >= index)
            {
                firstTriangleListIndexInPack = paintPacks[i];
                lastTriangleListIndexInPack = paintPacks[i + 1];
            }
        }
    }

    /// <summary>
    /// Marks every quad of the pack containing index, stepping six triangle entries at a time, and
    /// returns how many it marked. Example: pack (6, 17) and index 12 mark the quads at 6 and 12
    /// and return 2.
    /// </summary>
    private int RemoveQuad(int index)
    {
        int firstTriangleListIndexInPack;
        int lastTriangleListIndexInPack;

        GetVertexPack(index, out firstTriangleListIndexInPack, out lastTriangleListIndexInPack);

        int removedQuads = 1;

        RemoveQuadInsidePack(firstTriangleListIndexInPack);

        for (int i = firstTriangleListIndexInPack + 6; i <= lastTriangleListIndexInPack; i += 6)
        {
            RemoveQuadInsidePack(i);
            removedQuads++;
        }

        return removedQuads;
    }
	
	/// <summary>
	/// Queues the four corners of the quad starting at triangle entry index to slide toward
	/// erasePoint.
	/// </summary>
	private void AddToRemovedQuadAnimation(int index, Transform erasePoint)
	{
		AddRemovingVertex(trianglesList[index + 5], erasePoint);
		AddRemovingVertex(trianglesList[index + 2], erasePoint);
		AddRemovingVertex(trianglesList[index + 1], erasePoint);
		AddRemovingVertex(trianglesList[index], erasePoint);
	}

	public bool HasErasedAPainting()
	{
		return erasedAPainting;
	}
    
	/// <summary>
	/// Marks the four corners removed by changing z alone; x and y are kept, so centre computations
	/// made after this call still work.
	/// </summary>
	private void RemoveQuadInsidePack(int index)
	{
		verticesList[trianglesList[index + 5]] = new Vector3(verticesList[trianglesList[index + 5]].x, verticesList[trianglesList[index + 5]].y, brushManager.removedBrushZ);
		verticesList[trianglesList[index + 2]] = new Vector3(verticesList[trianglesList[index + 2]].x, verticesList[trianglesList[index + 2]].y, brushManager.removedBrushZ);
		verticesList[trianglesList[index + 1]] = new Vector3(verticesList[trianglesList[index + 1]].x, verticesList[trianglesList[index + 1]].y, brushManager.removedBrushZ);
		verticesList[trianglesList[index]] = new Vector3(verticesList[trianglesList[index]].x, verticesList[trianglesList[index]].y, brushManager.removedBrushZ);

		removedVerticesCount += 4;

        erasedAPainting = true;
	}
	
	/// <summary>
	/// Duplicates are ignored, so each vertex keeps the first erase point it was given.
	/// </summary>
	public void AddRemovingVertex(int vertex, Transform erasePoint)
	{
        if (!removingVertices.Contains(vertex))
        {
            removingVertices.Add(vertex);
		    removingVerticesErasePoint.Add(erasePoint);
        }
	}

    /// <summary>
    /// Compares the quad centre, taken at z 0, with circumferenceCenter, so a nonzero z on the
    /// centre adds to the distance.
    /// </summary>
    private bool IsQuadInsideRadium(Vector3 circumferenceCenter, float radium, int i)
    {
        return Vector3.Distance(circumferenceCenter, new Vector3(verticesList[trianglesList[i + 2]].x * 0.5f + verticesList[trianglesList[i + 5]].x * 0.5f,
                                                                 verticesList[trianglesList[i + 2]].y * 0.5f + verticesList[trianglesList[i + 5]].y * 0.5f, 
                                                                 0)) < radium;
    }

    /// <summary>
    /// True only when all four corners lie inside quad; later corners are not tested after the
    /// first miss.
    /// </summary>
    private bool IsQuadInsideQuad(VD_Quad quad, int i)
    {
        bool result0 = quad.IsPointInsideQuad(verticesList[trianglesList[i]]);

        if (result0)
        {
            bool result1 = quad.IsPointInsideQuad(verticesList[trianglesList[i + 1]]);
            
            if (result1)
            {
                bool result2 = quad.IsPointInsideQuad(verticesList[trianglesList[i + 2]]);
                
                if (result2)
                {
                    bool result5 = quad.IsPointInsideQuad(verticesList[trianglesList[i + 5]]);
                    
                    if (result5)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Looks only at live quads, whose first corner is neither removed nor queued to slide out, and
    /// stops at the first centre found within radium.
    /// </summary>
    public bool HasPaintingInsideRadium(Vector3 center, float radium)
    {
        int i;
        bool result = false;

        for (i = 0; i < trianglesList.Count && !result; i += 6)
        {
            if (verticesList[trianglesList[i]].z != brushManager.removedBrushZ && !removingVertices.Contains(trianglesList[i]))
            {
                result = IsQuadInsideRadium(center, radium, i);
            }
        }

        return result;
    }

    /// <summary>
    /// Removes each live quad, with its whole pack, that lies outside quad, or outside a circle
    /// around quad.center when radiumToUseInsteadQuad is zero or more. Each removal can notify the
    /// brush manager and logicToRemovePaints at the quad centre and spawn a paint particle. Returns
    /// the number of quads marked.
    /// </summary>
    public int RemoveGeometryOutsideQuad(VD_Quad quad, 
                                         bool addBrushManagerRemovingPaints, 
                                         float radiumToUseInsteadQuad, 
                                         VD_Logic logicToRemovePaints,
                                         bool createParticleWhenRemovingQuad)
    {
        int i;
        int removedQuads = 0;
        int unremovedQuads = 0;

        for (i = 0; i < trianglesList.Count; i += 6)
        {
            if (verticesList[trianglesList[i]].z != brushManager.removedBrushZ && !removingVertices.Contains(trianglesList[i]))
            {
                bool test;

                if (radiumToUseInsteadQuad >= 0)
                {
                    test = !IsQuadInsideRadium(quad.center, radiumToUseInsteadQuad, i);
                }
                else
                {
                    test = !IsQuadInsideQuad(quad, i);
                }

                if (test)
                {
                    // Read before RemoveQuad, because that call overwrites z with removedBrushZ.
                    float quadZ = verticesList[trianglesList[i + 1]].z;

                    removedQuads += RemoveQuad(i);

                    if (addBrushManagerRemovingPaints)
                    {
                        brushManager.AddRemovingQuad(new Vector3(0.5f * verticesList[trianglesList[i + 2]].x + 0.5f * verticesList[trianglesList[i + 5]].x, 
                                                                 0.5f * verticesList[trianglesList[i + 2]].y + 0.5f * verticesList[trianglesList[i + 5]].y,
                                                                 brushManager.removingPaintingsZ), color);
                    }

                    if (logicToRemovePaints != null)
                    {
                        Vector3 pos = new Vector3(0.5f * verticesList[trianglesList[i + 2]].x + 0.5f * verticesList[trianglesList[i + 5]].x,
                                                  0.5f * verticesList[trianglesList[i + 2]].y + 0.5f * verticesList[trianglesList[i + 5]].y,
                                                  quadZ);
                        // The particle is offset 0.05 toward negative z from the quad.
                        Vector3 particlePos = new Vector3(pos.x, pos.y, pos.z - 0.05f);

                        logicToRemovePaints.AddRemovingQuad(pos, color);
                        
                        if (createParticleWhenRemovingQuad)
                        {
                            float size = brushManager.brushParticleSize - Random.value * brushManager.brushParticlesSizeRandomization;
                            Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, Random.value * 360));

                            gameWorldManager.InitParticle(ParticleType.Paint, TextAnchor.MiddleCenter, particlePos, rotation, size, "Black");
                        }
                    }
                }
                else
                {
                    unremovedQuads++;
                }
            }
        }
        
        // Zero kept quads, including the case of no live quads at all, clears the mesh; otherwise
        // the new z values are uploaded.
        if (unremovedQuads == 0)
        {
            ClearGeometry();
        }
        else if (removedQuads > 0)
        {
            m.sharedMesh.vertices = verticesList.ToArray();
        }

        return removedQuads;
    }

    /// <summary>
    /// Shortcut using the rectangle test, with no notifications and no particles.
    /// </summary>
    public int RemoveGeometryInsideQuad(VD_Quad quad)
    {
        return RemoveGeometryInsideQuad(quad, false, -1, null, false, false, TerrainColor.Black);
    }

    public int RemoveGeometryInsideQuad(VD_Quad quad, bool addBrushManagerRemovingPaints)
    {
        return RemoveGeometryInsideQuad(quad, addBrushManagerRemovingPaints, -1, null, false, false, TerrainColor.Black);
    }

    /// <summary>
    /// Mirror of RemoveGeometryOutsideQuad for quads inside the rectangle or circle, with two
    /// differences: the notification position uses removingPaintingsZ, and at most
    /// maxParticlesCreatedWhenRemovingQuad particles are spawned per call.
    /// </summary>
    public int RemoveGeometryInsideQuad(VD_Quad quad,
                                        bool addBrushManagerRemovingPaints,
                                        float radiumToUseInsteadQuad,
                                        VD_Logic logicToRemovePaints,
                                        bool createParticleWhenRemovingQuad,
                                        bool removeOnlyOneColor,
                                        TerrainColor colorToRemove)
    {
        int i;
        int removedQuads = 0;
        int unremovedQuads = 0;
        int particlesAlreadyCreated = 0;

        for (i = 0; i < trianglesList.Count; i += 6)
        {
            if (verticesList[trianglesList[i]].z != brushManager.removedBrushZ && !removingVertices.Contains(trianglesList[i]))
            {
                bool test;

                if (radiumToUseInsteadQuad >= 0)
                {
                    test = IsQuadInsideRadium(quad.center, radiumToUseInsteadQuad, i);
                }
                else
                {
                    test = IsQuadInsideQuad(quad, i);
                }

                if (test)
                {
                    removedQuads += RemoveQuad(i);

                    if (addBrushManagerRemovingPaints)
                    {
                        brushManager.AddRemovingQuad(new Vector3(0.5f * verticesList[trianglesList[i + 2]].x + 0.5f * verticesList[trianglesList[i + 5]].x,
                                                                 0.5f * verticesList[trianglesList[i + 2]].y + 0.5f * verticesList[trianglesList[i + 5]].y,
                                                                 brushManager.removingPaintingsZ), color);
                    }

                    if (logicToRemovePaints != null)
                    {
                        Vector3 pos = new Vector3(0.5f * verticesList[trianglesList[i + 2]].x + 0.5f * verticesList[trianglesList[i + 5]].x,
                                                  0.5f * verticesList[trianglesList[i + 2]].y + 0.5f * verticesList[trianglesList[i + 5]].y,
                                                  brushManager.removingPaintingsZ);
                        Vector3 particlePos = new Vector3(pos.x, pos.y, pos.z - 0.05f);

                        logicToRemovePaints.AddRemovingQuad(pos, color);
                        
                        if (createParticleWhenRemovingQuad && particlesAlreadyCreated < brushManager.maxParticlesCreatedWhenRemovingQuad)
                        {
                            float size = brushManager.brushParticleSize - Random.value * brushManager.brushParticlesSizeRandomization;
                            Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, Random.value * 360));

                            gameWorldManager.InitParticle(ParticleType.Paint, TextAnchor.MiddleCenter, particlePos, rotation, size, "Black");
                            particlesAlreadyCreated++;
                        }
                    }
                }
                else
                {
                    unremovedQuads++;
                }
            }
        }

        if (unremovedQuads == 0)
        {
            ClearGeometry();
        }
        else if (removedQuads > 0)
        {
            m.sharedMesh.vertices = verticesList.ToArray();
        }

        return removedQuads;
    }

    /// <summary>
    /// Chooses the layer for the whole object on every added quad, so the most recent quad decides
    /// it. A quad meant to be removed right away is pushed to removingPaintingsZ and the Default
    /// layer. One below GetPaintingsCameraMinZ also goes to Default; any other goes to Paintings.
    /// </summary>
    protected virtual void SetLayer(bool removeQuadWhenAdded, ref float z)
    {
        if (removeQuadWhenAdded)
        {
            z = brushManager.removingPaintingsZ;
            gameObject.layer = LayerMask.NameToLayer("Default");
        }
        else if (z < brushManager.GetPaintingsCameraMinZ())
        {
            gameObject.layer = LayerMask.NameToLayer("Default");
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("Paintings");
        }
    }

    /// <summary>
    /// Appends one quad of size w by h from (minX, minY); with doRecentVertexAnimation it starts
    /// enlarged on each side by half its size times the brush factors. Example: minX 1, minY 2, w
    /// 2, h 1 and factors 0.5 give extra (0.5, 0.25) and corners (0.5, 1.75) to (3.5, 3.25).
    /// UpdateRecentVertex shrinks these back to (1, 2)-(3, 3). The mesh changes only at the next
    /// UpdateMesh.
    /// </summary>
    public void AddQuad(bool doRecentVertexAnimation,
                        bool removeQuadWhenAdded,
                        Transform erasePoint,
                        float minX,
                        float minY,
                        float z,
                        float w,
                        float h,
                        float minUcoord,
                        float minVcoord,
                        float maxUcoord,
                        float maxVcoord,
                        bool isNewPack)
    {
        int numVertices = verticesList.Count;

        // Links this quad to the previous one. If the last pack does not end at the previous quad,
        // a new pack spans both; otherwise that pack is extended. Example: with 12 triangle
        // entries and no packs, (6, 17) is added; the next linked quad sees 17 == 18 - 1 and
        // extends the pack to 23.
        if (!isNewPack && trianglesList.Count > 0)
        {
            if (paintPacks.Count == 0 || paintPacks[paintPacks.Count - 1] != trianglesList.Count - 1)
            {
                paintPacks.Add(trianglesList.Count - 6);
                paintPacks.Add(trianglesList.Count + 5);
            }
            else
            {
                paintPacks[paintPacks.Count - 1] = trianglesList.Count + 5;
            }
        }

        Vector3 v0;
        Vector3 v1;
        Vector3 v2;
        Vector3 v3;

        Vector2 extraSize = Vector2.zero;

        if (doRecentVertexAnimation)
        {
            extraSize = new Vector2((w * 0.5f) * brushManager.recentAddedExtraSizeFactorX, (h * 0.5f) * brushManager.recentAddedExtraSizeFactorY);
        }
        
        SetLayer(removeQuadWhenAdded, ref z);

        v0.x = minX - extraSize.x;
        v0.y = minY - extraSize.y;
        v0.z = z;

        v1.x = minX + w + extraSize.x;
        v1.y = minY - extraSize.y;
        v1.z = z;

        v2.x = minX + w + extraSize.x;
        v2.y = minY + h + extraSize.y;
        v2.z = z;

        v3.x = minX - extraSize.x;
        v3.y = minY + h + extraSize.y;
        v3.z = z;

        verticesList.Add(v0);
        verticesList.Add(v1);
        verticesList.Add(v2);
        verticesList.Add(v3);

        uvList.Add(new Vector2(minUcoord, minVcoord));
        uvList.Add(new Vector2(maxUcoord, minVcoord));
        uvList.Add(new Vector2(maxUcoord, maxVcoord));
        uvList.Add(new Vector2(minUcoord, maxVcoord));

        // Two triangles, (v1,v3,v2) and (v3,v1,v0), in that order; the index layout described at
        // trianglesList depends on it.
        trianglesList.Add(1 + numVertices);
        trianglesList.Add(3 + numVertices);
        trianglesList.Add(2 + numVertices);

        trianglesList.Add(3 + numVertices);
        trianglesList.Add(1 + numVertices);
        trianglesList.Add(0 + numVertices);

        // Quads removed on creation never grow back; they go straight to the slide-out queue
        // below.
        if (!removeQuadWhenAdded)
        {
            recentVertices.Add(0 + numVertices);
            recentVertices.Add(1 + numVertices);
            recentVertices.Add(2 + numVertices);
            recentVertices.Add(3 + numVertices);

            SetExtraSize(extraSize);
        }

        hasChangedTriangles = true;
        hasChangedUVs = true;
        hasChangedVertices = true;
        isEmpty = false;

        paintCount++;

		// trianglesList.Count - 6 is the first entry of the quad just added.
		if (removeQuadWhenAdded)
		{
			AddToRemovedQuadAnimation(trianglesList.Count - 6, erasePoint);
		}
    }

    /// <summary>
    /// UpdateRecentVertex reads entry i/4 for each group of four recent vertices, so an override
    /// has to keep one entry per group.
    /// </summary>
    protected virtual void SetExtraSize(Vector2 extraSize)
    {
        recentVerticesExtraSize.Add(extraSize);
    }
	
	/// <summary>
	/// Writes this paint's colour into the terrain reader for every live quad. terrainQuad turns
	/// the quad centre into terrain UV, and multiplying by terrain size and worldToPixelRatio turns
	/// that into pixels. The quad's pixel size comes from corner v2 minus v0. Example: UV 0.5,
	/// width 10 and ratio 20 give centre pixel 100; a 0.5-wide quad is 10 pixels, so x runs from 95
	/// to 105 before CorrectX.
	/// </summary>
	public void Repaint(Vector2 worldToPixelRatio, VD_Quad terrainQuad, ref TerrainTextureReader reader)
	{
		int y;
		int x;

		int quadCenterPixelX;
		int quadCenterPixelY;
		
		int quadWidthInPixels;
		int quadHeightInPixels;

		int minQuadX;
		int maxQuadX;
		int minQuadY;
		int maxQuadY;

        Vector2 quadCenterUV = Vector2.zero;

		for (int i = 0; i < trianglesList.Count; i += 6)
		{
            if (verticesList[trianglesList[i]].z != brushManager.removedBrushZ && !removingVertices.Contains(trianglesList[i]))
            {
                float centerX = (verticesList[trianglesList[i + 5]].x + verticesList[trianglesList[i + 2]].x) * 0.5f;
                float centerY = (verticesList[trianglesList[i + 5]].y + verticesList[trianglesList[i + 2]].y) * 0.5f;

                terrainQuad.IsPointInsideQuad(new Vector2(centerX, centerY), ref quadCenterUV);

                quadCenterPixelX = (int)(quadCenterUV.x * terrainQuad.width * worldToPixelRatio.x);
                quadCenterPixelY = (int)(quadCenterUV.y * terrainQuad.height * worldToPixelRatio.y);

                quadWidthInPixels = (int)((verticesList[trianglesList[i + 2]].x - verticesList[trianglesList[i + 5]].x) * worldToPixelRatio.x);
                quadHeightInPixels = (int)((verticesList[trianglesList[i + 2]].y - verticesList[trianglesList[i + 5]].y) * worldToPixelRatio.y);

                minQuadX = reader.CorrectX(quadCenterPixelX - quadWidthInPixels / 2);
                maxQuadX = reader.CorrectX(quadCenterPixelX + quadWidthInPixels / 2);
                minQuadY = reader.CorrectY(quadCenterPixelY - quadHeightInPixels / 2);
                maxQuadY = reader.CorrectY(quadCenterPixelY + quadHeightInPixels / 2);

                for (y = minQuadY; y <= maxQuadY; y++)
                {
                    for (x = minQuadX; x <= maxQuadX; x++)
                    {
                        float alpha = brushManager.GetBrushFromColor(color).GetAlphaMaskValue((float)(x - minQuadX) / quadWidthInPixels, (float)(y - minQuadY) / quadHeightInPixels);
                        // Every pixel in the rectangle, both ends included, is passed with this
                        // colour to SetTerrainColorIfPhysicsPaintable.
                        reader.SetTerrainColorIfPhysicsPaintable(x, y, color);
                    }
                }
            }
		}
	}

	/// <summary>
	/// Removes quads inside removePaintingsQuad whose centre no longer shows this colour in the
	/// terrain texture. It reads a 2x2 pixel block starting one pixel below the centre, and a block
	/// touching the texture border is not read and counts as unpainted. Unlike the other removal
	/// methods, quads queued to slide out are still tested, and removedQuads grows by one per
	/// RemoveQuad call whatever the pack size.
	/// </summary>
	public int CheckIfHasPaintOnCenterAndRemoveIfNot(Vector2 worldToTerrainPixelFactor, Vector2 terrainPixelToWorldFactor, Vector2 minTerrainPosition, ref TerrainTextureReader terrainReader, VD_Quad removePaintingsQuad)
	{
		int i;

		int removedQuads = 0;
		int unremovedQuads = 0;

		for (i = 0; i < trianglesList.Count; i += 6)
		{
			if (verticesList[trianglesList[i]].z != brushManager.removedBrushZ)
			{
				if (IsQuadInsideQuad(removePaintingsQuad, i))
				{
					float centerX = ((verticesList[trianglesList[i + 5]].x + verticesList[trianglesList[i + 2]].x) * 0.5f) - minTerrainPosition.x;
					float centerY = ((verticesList[trianglesList[i + 5]].y + verticesList[trianglesList[i + 2]].y) * 0.5f) - minTerrainPosition.y;

					// Example: a centre 5.0 world units past minTerrainPosition with factor 10
					// gives pixel 49, so pixels 49 and 50 are read on that axis.
					int quadCenterPixelX = (int)(centerX * worldToTerrainPixelFactor.x) - 1;
					int quadCenterPixelY = (int)(centerY * worldToTerrainPixelFactor.y) - 1;

                    int quadMaxCenterPixelX = quadCenterPixelX + 1;
                    int quadMaxCenterPixelY = quadCenterPixelY + 1;

                    bool hasPaintOnCenter = false;

                    if (quadCenterPixelX > 0 && quadMaxCenterPixelX < terrainReader.currentWidth - 1 && 
                        quadCenterPixelY > 0 && quadMaxCenterPixelY < terrainReader.currentHeight - 1)
                    {
					    int x, y;

					    for (x = quadCenterPixelX; x <= quadMaxCenterPixelX && !hasPaintOnCenter; x++)
					    {
						    for (y = quadCenterPixelY; y <= quadMaxCenterPixelY && !hasPaintOnCenter; y++)
						    {
							    hasPaintOnCenter = terrainReader.GetTerrainColor(x, y) == color;
						    }
					    }
                    }

					if (!hasPaintOnCenter)
                    {
						RemoveQuad(i);
						removedQuads++;
                    }
                    else
                    {
                        unremovedQuads++;
                    }
				}
				else
				{
					unremovedQuads++;
				}
			}
		}

        // Same clear-or-upload step as the other removal methods.
        if (unremovedQuads == 0)
        {
            ClearGeometry();
        }
        else if (removedQuads > 0)
        {
            m.sharedMesh.vertices = verticesList.ToArray();
        }

		return removedQuads;
	}

	/// <summary>
	/// Uploads only what AddQuad flagged. Vertices are assigned before triangles so new indices
	/// refer to vertices already in the mesh, and bounds are recalculated only when geometry
	/// changed.
	/// </summary>
	public void UpdateMesh()
	{
        if (hasChangedVertices)
		{
			m.sharedMesh.vertices = verticesList.ToArray();
		}
		
		if (hasChangedUVs)
		{
			m.sharedMesh.uv = uvList.ToArray();
		}
		
		if (hasChangedTriangles)
		{
			m.sharedMesh.triangles = trianglesList.ToArray();
		}

		if (hasChangedTriangles || hasChangedVertices)
		{
			m.sharedMesh.RecalculateBounds();
        }

		hasChangedVertices = false;
		hasChangedUVs = false;
		hasChangedTriangles = false;
	}
}
