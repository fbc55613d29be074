/*
 * Moves the object back and forth between Pos1 and Pos2 in local space at speed units per second.
 */
using UnityEngine;

public class ToAndFroMotion : MonoBehaviour {


	public Vector3 Pos1;
	public Vector3 Pos2;
	public bool MoveRight = false;
	public float speed;

	
	// Update is called once per frame
	void Update () 
	{
		if(MoveRight)
		{
			// MoveTowards never overshoots, so the position lands exactly on Pos2 and the
			// direction flips; at speed 2 and 60 frames per second each step is about 0.033.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, Pos2, speed * Time.deltaTime);
			if(transform.localPosition == Pos2)
			{
				MoveRight = false;
				Debug.Log("true");
			}
		}
		else if(!MoveRight)
		{
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, Pos1, speed * Time.deltaTime);
		
			if(transform.localPosition == Pos1)
			{
				MoveRight = true;
				Debug.Log("false");
			}	
		}
		
	}
	
}
