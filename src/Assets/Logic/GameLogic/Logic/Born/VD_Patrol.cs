/*
 * Steers a patroller between scene nodes using only x positions, returning Right or Left toward
 * the current target node. Reaching a node advances the target, looping through the list.
 * SetNodeWithCurrentDirection picks a node ahead in the facing direction; if none exists,
 * direction just follows facing.
 */
using UnityEngine;
using System.Collections.Generic;

public class VD_Patrol : MonoBehaviour 
{
	public List<VD_Node>		Nodes;
	private int currentNode;
	private bool lostTrajectory = false;
	private int cantchange = 10;

	public void Reset()
	{
		SetFirstNode();
		lostTrajectory = false;
	}

	public MoveDirection FGetDirectionFromPosition(Vector3 pos, bool isLookingRight)
	{	
		if (!lostTrajectory) 
		{
			// The arrival window is open on both sides: a node at x=10 is reached for pos.x
			// strictly between 7 and 13.
			if (pos.x + 3 > Nodes[currentNode].transform.position.x && pos.x - 3 < Nodes[currentNode].transform.position.x) 
			{
				SetNextNode();
				cantchange = 10;
			}
			
			if(cantchange > 0)
			{
				cantchange--;
			}
			
			if (Nodes [currentNode].transform.position.x > pos.x) {
				return MoveDirection.Right;
			} else {
				return MoveDirection.Left;
			}	
		} 
		else 
		{
			if (isLookingRight) {
				return MoveDirection.Right;
			} else {
				return MoveDirection.Left;
			}
		}
	}
	
	private void SetFirstNode()
	{
		currentNode = 0;
	}
	
	private void SetNextNode()
	{
		currentNode++;
		
		// After the last index the target wraps to node 0, so the patrol loops.
		if(currentNode > Nodes.Count-1)
		{
			currentNode = 0;
		}
	}
	
	public int GetNode()
	{
		return currentNode;
	}
	
	public void SetNodeWithCurrentDirection(Vector3 currentPosition, bool isLookingRight)
	{
		int i;
		bool nodeFound = false;
		
		if (isLookingRight)
		{
			// The search goes by list order, not distance, so the first listed node ahead wins
			// even if another is closer.
			for (i = 0; i < Nodes.Count && !nodeFound; i++)
			{
				if (currentPosition.x < Nodes[i].transform.position.x)
				{
					currentNode = i;
					nodeFound = true;
				}
			}
		} 
		else if (!isLookingRight)
		{
			for (i = 0; i < Nodes.Count && !nodeFound; i++)
			{
				if (currentPosition.x > Nodes[i].transform.position.x)
				{
					currentNode = i;
					nodeFound = true;
				}
			}
		}
		// With no node ahead, direction follows facing until Reset or a successful search clears
		// this.
		lostTrajectory = !nodeFound;
	}
}
