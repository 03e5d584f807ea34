/*
 * Works out a wandering motion around initPos without moving the transform itself; callers read
 * the result through GetMoveDirection. It picks random targets inside a box whose x half-size is
 * maxHeightDifference and whose y half-size is maxLateralDifference. It picks a new target when it
 * passes the old one or leaves the box. Pause and Reset only toggle paused. Activate re-centres
 * the box on the current position.
 */
using UnityEngine;

public class VD_RandomMove : MonoBehaviour 
{
	public int maxHeightDifference;
	public int maxLateralDifference;
	
	public int Spd;

	//Variables
	public bool activated;
	private Vector3 initPos;
	private Vector3 antPos;
	private Vector3 targetPos;
	private Vector3 vecDir;
	
	private bool paused;
	
	private Vector3 currentMoveDirection = Vector3.zero;
	
	void Start ()
	{
		initPos = transform.position;
		TakeNewDir ();
		paused = false;
	}
	
	public void Reset()
	{
		paused = false;
	}
	
	public void Pause()
	{
		paused = true;
	}
	
	public void Unpause()
	{
		paused = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(activated && !paused)
		{
			// The check compares the previous position with the current one on each axis, so
			// crossing the target on either axis counts as arriving.
			if(((antPos.x > targetPos.x && transform.position.x <= targetPos.x) ||
				(antPos.y > targetPos.y && transform.position.y <= targetPos.y)) ||
				((antPos.x < targetPos.x && transform.position.x >= targetPos.x) ||
				(antPos.y < targetPos.y && transform.position.y >= targetPos.y)))
			{
				TakeNewDir ();
			}

			if(transform.position.x > initPos.x + maxHeightDifference ||
				transform.position.x < initPos.x - maxHeightDifference ||
				transform.position.y > initPos.y + maxLateralDifference ||
				transform.position.y < initPos.y - maxLateralDifference)
			{
				TakeNewDir ();
			}
			
			CalculateMoveDirection();

			antPos = transform.position;
		}
	}
	
	private void CalculateMoveDirection()
	{	
		// Speed falls as the object gets further from the centre. With Spd 10 and a Manhattan
		// distance of 4, the step is vecDir times 10/5 times deltaTime.
		currentMoveDirection = Spd*vecDir*Time.deltaTime/
			(Mathf.Abs(initPos.x - transform.position.x) + Mathf.Abs(initPos.y - transform.position.y) + 1);
	}
	
	public void TakeNewDir()
	{
		// Integer Random.Range excludes its maximum, so targets reach at most one unit short of
		// the positive edge.
		targetPos.x = initPos.x + Random.Range(-maxHeightDifference, maxHeightDifference);
		targetPos.y = initPos.y + Random.Range(-maxLateralDifference, maxLateralDifference);
		
		Vector3 dir;
		
		float vecLong = Mathf.Sqrt((targetPos.x - transform.position.x)*(targetPos.x - transform.position.x) +
			(targetPos.y - transform.position.y)*(targetPos.y - transform.position.y));
		
		// A target within 0.001 gives a zero direction instead of dividing by nearly zero. vecLong
		// is never negative, so the second test always holds.
		if(vecLong < 0.001f && vecLong > -0.001f)
		{
			vecLong = 0;
			dir.x = 0;
			dir.y = 0;
		}
		else
		{
			dir.x = (targetPos.x - transform.position.x)/vecLong;
			dir.y = (targetPos.y - transform.position.y)/vecLong;
		}

		dir.z = 0;

		vecDir.x = dir.x;
		vecDir.y = dir.y;
	}
	
	public Vector3 GetMoveDirection()
	{
		return currentMoveDirection;
	}
	
	public void Activate()
	{
		initPos = transform.position;
		TakeNewDir();
		activated = true;
	}
}
