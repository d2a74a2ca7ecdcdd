using UnityEngine;

public class ManualTrail : MonoBehaviour
{
	// DEVNOTE: This variable determines how many line renderers and how many times the spacing formula loops.
	public int trailResolution;
	 
	// DEVNOTE: This array is used to store an approximation line generated based on the "_offset" value determined in the inspector.
	Vector3[] lineSegmentPositions;
	
	// DEVNOTE: This array stores a list of velocities for each individual segment in the line renderer.
	Vector3[] lineSegmentVelocities;
	
	// DEVNOTE: This provide a spacing value to keep the individual line renderer segment.
	public float offset;
	 
	// DEVNOTE: The direction that the line renderer should be using to generate the offset. The default forward of the object is used.
	Vector3 facingDirection;
	
	// DEVNOTE: More selection for the Vector3.forward. The object transform forward direction will be used.
	public enum LocalDirections{XAxis,YAxis,ZAxis};

	// DEVNOTE: A dropdown menu will appear in the script inspector detailing what axis to use.
	public LocalDirections localDirectionToUse;

	// DEVNOTE: Returns the current facing direction of the object.
	Vector3 GetDirection()
	{
		// Out-of-range enum values fall to the default and return zero, so every point targets the
		// leader's position.
		switch (localDirectionToUse)
		{
		case LocalDirections.XAxis:
			return transform.right;
		
		case LocalDirections.YAxis:
			return transform.up;
		
		case LocalDirections.ZAxis:
			return transform.forward;
			
		default:
			return Vector3.zero;
		}
	}
 
	// DEVNOTE: Reference to the object, or objects attached to the line renderer.
	Transform _Trans;
 
	// DEVNOTE: The lagTime is the approximate length of time which the destination object will 'lag'.
	public float lagTime;
 
	// DEVNOTE: Called at start generate an 'follow the leader' approximation of the initial line display so as to spread out the line segments in a rough generalization of their eventual positions, minimizing the 'rubber bendy' appearance.
	void Start()
	{
		_Trans = transform;
 
		// DEVNOTE: Assigns the lineRenderer reference.
		lineRenderer = GetComponent<LineRenderer>();
 
		// DEVNOTE: Sets the positionCount to reflect the _resolution amount.
		lineRenderer.positionCount = trailResolution;
 
		// DEVNOTE: Resets the "lineSegmentPositions" and the "lineSegmentVelocities" arrays to match the _resolution amount fo the trail.
		lineSegmentPositions = new Vector3[trailResolution];
 
		lineSegmentVelocities = new Vector3[trailResolution];
 
		// DEVNOTE: This for loop is used to initially space out the LineRenderer objects in a straight line behind the leader object, at spacing equal to that which is specified in the _offset variable.
		for (int i = 0; i < lineSegmentPositions.Length; i++)
		{
			lineSegmentPositions[i] = Vector3.zero;
			// Zero velocity so each point's smoothing starts from rest.
			lineSegmentVelocities[i] = Vector3.zero;
 
			// DEVNOTE: Sets the lead position (i=0) to the object transform position, this is has to be done because of the i-1 in the else case below.
			if (i == 0)
			{
				lineSegmentPositions[i] = transform.position;
			}
			else
			{
				// DEVNOTE: If we is 0 then the distance is 0, 1 then full x offset, 2 is 2*x offset etc etc, and we set the line segments to be that f(x) distance away i.e. the basic trajectory of the trail, prior to lagging, that contains a close approximation of the end position.
				lineSegmentPositions[i] = transform.position + GetDirection() * (offset * i);
			}
		}
	}
 
	// DEVNOTE: Assigns the lineRenderer reference.
	LineRenderer lineRenderer;
 
	// DEVNOTE: Called once per frame, applies the lagging smoothing pass to each point in the approximation graph and fixed the draw of the line renderer.
	void Update()
	{
		// Ascending order matters: each point chases its predecessor's position already updated
		// this frame.
		for (int i = 0; i < lineSegmentPositions.Length; i++)
		{
			// DEVNOTE: Smoothly damps the Vector3 from its current position toward the target 'following' point, using lagTime as the approximate smoothing time.
			if (i == 0)
			{
				// The head snaps to the object without smoothing and anchors the chain.
				lineSegmentPositions[i] = transform.position;
			}
			else
			{
				// The target sits one offset step from the previous point. Velocity is kept per
				// point across frames.
				lineSegmentPositions[i] = Vector3.SmoothDamp
				(
					lineSegmentPositions[i],				
					lineSegmentPositions[i-1] + GetDirection() * offset,                  
					ref lineSegmentVelocities[i],												
					lagTime
				);
			}
 
			// DEVNOTE: Sets the line renderer point to the smoothed position.
			lineRenderer.SetPosition(i, lineSegmentPositions[i]);
		}
	}
}
