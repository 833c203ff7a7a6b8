/*
 * Path made of PathPoints that registers itself in a static table by uuid while enabled and draws
 * its route as gizmos.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimplePath : MonoBehaviour {
	public enum PathLoopStyle { NoLoop, LoopBackToStart, PingPong }
	public static Dictionary<string, SimplePath> storedPaths = new Dictionary<string, SimplePath>();
	
	public string uuid = string.Empty;
	public PathLoopStyle loopStyle = PathLoopStyle.LoopBackToStart;
	public PathPoint[] pathPoints;
	
	void OnEnable () {
		// A path enabled with the same uuid replaces the earlier entry; OnDisable removes the uuid
		// entry whichever path holds it.
		storedPaths[uuid] = this;
	}
	
	void OnDisable () {
		storedPaths.Remove(uuid);
	}
	
	void OnDrawGizmos() {
		if (pathPoints != null) {
			Gizmos.color = Color.green;
			for (var i = 1; i < pathPoints.Length; i++) {
				Gizmos.DrawLine(pathPoints[i - 1].getPos(), pathPoints[i].getPos());
			}
			// Only LoopBackToStart draws the closing segment; PingPong and NoLoop leave it open.
			if (this.loopStyle == SimplePath.PathLoopStyle.LoopBackToStart) {
				Gizmos.DrawLine(pathPoints[pathPoints.Length - 1].getPos(), pathPoints[0].getPos());
			}
		}
	}
}
