/*
 * Holds a gizmo radius and colour for a node marker; it has no behaviour of its own.
 */
using UnityEngine;

public class VD_Node : MonoBehaviour 
{
	public int  		sphereRadius = 10;
	public Color 	gizmosColor = Color.cyan;
}
