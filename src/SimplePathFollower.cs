/*
 * Moves a transform toward one path point at a time, waits at points marked to stop, and at the
 * last point loops, reverses or ends according to the path's loop style. Update runs a small state
 * machine over pathPhase: Moving calls MoveAlongPath, which calls ArriveAtDestination on reaching
 * a point. That either starts a Holding phase or calls ContinuePath, which hands off to
 * ReachEndOfPath once the next index would leave the array. pathIndex, goingForwards, pathPhase
 * and timeInPhase are the state these methods share.
 */
using UnityEngine;

/// <summary>
/// A lightweight/basic component for following paths
/// </summary>
public class SimplePathFollower : MonoBehaviour {
	/// <summary>
	/// If you don't want to write a path in the inspector, you can give this particular follower a path name to load and use
	/// </summary>
	public string pathToLoadOnStart = string.Empty;

	/// <summary>
	/// The transform that will follow the path. You can leave this null if you just want to move the gameobject this component is attached to.
	/// </summary>
	[Tooltip("The transform that will follow the path. You can leave this null if you just want to move the gameobject this component is attached to.")]
	public Transform mover;

	/// <summary>
	/// The actual path you can assign this in the inspector or create one on the fly by dragging down a gameobject with a SimplePath component
	/// </summary>
	public SimplePath path;

	/// <summary>
	/// Whether or not we're currently moving forwards along the path or backwards at the moment (if we have a pingpong type path)
	/// </summary>
	public bool goingForwards = true;

	/// <summary>
	/// The index of the current pathpoint we're moving towards
	/// </summary>
	public int pathIndex;

	/// <summary>
	/// How many seconds this follower has spent in its current "phase" (typically a hold)
	/// </summary>
	public float timeInPhase;

	/// <summary>
	/// The current phase of the path travel: moving or holding at an endpoint
	/// </summary>
	public PathPhase pathPhase;

	/// <summary>
	/// How fast this follower moves (distance per second) - this is multiplied by path.pathPoints[i].rateModifier (when accessing the current/next path point)
	/// </summary>
	public float moveRate = 5f;

	/// <summary>
	/// The phases a follower can be in
	/// Moving/Holding/Ended
	/// </summary>
	public enum PathPhase {
		Moving,
		Holding,
		Ended
	}

	/// <summary>
	/// Just set up mover to use this gameobject if it has no other assignment yet
	/// </summary>
	void Awake () {
		if (mover == null) {
			mover = this.transform;
		}
	}

	/// <summary>
	/// Initial check for a pathToLoadOnStart then update which phase of the path we're in
	/// </summary>
	void Update () {
		// The path is resolved lazily: while none is assigned, each frame looks up
		// pathToLoadOnStart in SimplePath.storedPaths, so a path registered later is still picked
		// up; an empty name or a missing key skips the frame.
		if(path == null) {
			if(pathToLoadOnStart != string.Empty) {
				if(SimplePath.storedPaths.ContainsKey(pathToLoadOnStart)) {
					path = SimplePath.storedPaths[pathToLoadOnStart];
				} else {
					// Return here because we don't have a path anyway
					return;
				}
			} else {
				// Return here because we don't have a path anyway
				return;
			}
		}
		// Ended matches neither branch, so a finished follower stays where it is.
		if(pathPhase == PathPhase.Moving) {
			MoveAlongPath();
		} else if(pathPhase == PathPhase.Holding) {
			timeInPhase += Time.deltaTime;
			// The wait uses the waitDuration of the point just reached, because pathIndex only
			// advances in ContinuePath.
			if(timeInPhase >= path.pathPoints[pathIndex].waitDuration) {
				ContinuePath();
			}
		}
	}

	/// <summary>
	/// Moves the path follower toward the current path point
	/// Calls ArriveAtDestination if we're within stop distance of the path point
	/// </summary>
	void MoveAlongPath () {
		PathPoint targetPoint = path.pathPoints[pathIndex];
		Vector3 target = targetPoint.getPos();
		Vector3 current = mover.position;
		// The step is capped so the mover never overshoots the target; e.g. moveRate 5,
		// rateModifier 2 and a 0.02 s frame give at most 0.2 units this frame.
		current = Vector3.MoveTowards(current, target, moveRate * targetPoint.rateModifier * Time.deltaTime);
		mover.position = current;
		Vector3 difference = target - current;
		float distance = difference.magnitude;
		// Arrival is tested after moving, so a stopDistance of 0 still triggers once MoveTowards
		// lands exactly on the target.
		if(distance <= targetPoint.stopDistance) {
			ArriveAtDestination();
		}
	}

	/// <summary>
	/// Begins a new pause phase if the current path point has a stop tag on it, otherwise continues correctly along the path
	/// </summary>
	void ArriveAtDestination () {
		PathPoint targetPoint = path.pathPoints[pathIndex];
		if(targetPoint.stopHere) {
			pathPhase = PathPhase.Holding;
			timeInPhase = 0f;
		} else {
			ContinuePath();
		}
	}

	/// <summary>
	/// Continue path moves us to the next path point or calls ReachEndOfPath if we've gone beyond our path legnth
	/// </summary>
	void ContinuePath () {
		// The next index is worked out before it is committed, so the end check can hand off to
		// ReachEndOfPath without leaving pathIndex out of range.
		bool reachedEnd = false;
		int newIndex = pathIndex;
		if(goingForwards) {
			newIndex++;
			if(newIndex >= path.pathPoints.Length) reachedEnd = true;
		} else {
			newIndex--;
			if(newIndex < 0) reachedEnd = true;
		}
		if(reachedEnd) {
			ReachEndOfPath();
		} else {
			pathIndex = newIndex;
			pathPhase = PathPhase.Moving;
		}
		// Resetting here also clears the hold timer after a wait ends.
		timeInPhase = 0f;
	}

	/// <summary>
	/// Reaches the end of path. Handle/alter continuous loops or pingpong here.
	/// </summary>
	void ReachEndOfPath () {
		SimplePath.PathLoopStyle loopStyle = path.loopStyle;
		if(loopStyle == SimplePath.PathLoopStyle.LoopBackToStart) {
			pathIndex = 0;
			pathPhase = PathPhase.Moving;
			timeInPhase = 0f;
		} else if (loopStyle == SimplePath.PathLoopStyle.PingPong) {
			// Reversing and then calling ContinuePath again steps to the neighbour on the other
			// side; e.g. with 4 points, going forward from index 3 gives newIndex 4, which is out
			// of range, so the direction flips and index 2 becomes the target. A single point has no
			// neighbour, so the follower stays on it.
			goingForwards = !goingForwards;
			if(path.pathPoints.Length > 1) ContinuePath();
		} else if (loopStyle == SimplePath.PathLoopStyle.NoLoop) {
			pathPhase = PathPhase.Ended;
		}
	}

	void OnDrawGizmos() {
		if(path != null) {
			// Draws an editor line from this object to the point it is heading for.
			Gizmos.DrawLine(this.transform.position, path.pathPoints[pathIndex].getPos());
		}
	}
}
