/*
 * Checks SimplePathFollower on paths built from points along x, with no stops unless a test sets
 * one. The tests cover holding at stops, the three loop styles, finding a path by its uuid after
 * it registers, and the per-point rate modifier. With 0.02 s frames, the follower advances 0.1
 * units a frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PathTests : SceneTest {
	/// <summary>
	/// Builds a path whose points sit on the x axis at the given values, with all stops cleared,
	/// and a follower bound to that path.
	/// </summary>
	static SimplePathFollower FollowerOnPath(SimplePath.PathLoopStyle loopStyle, params float[] pointsX) {
		var path = new GameObject("Path").AddComponent<SimplePath>();
		path.loopStyle = loopStyle;
		path.pathPoints = pointsX.Select(x => new GameObject("Point").AddComponent<PathPoint>()).ToArray();
		for (int i = 0; i < pointsX.Length; i++) {
			path.pathPoints[i].transform.position = new Vector3(pointsX[i], 0, 0);
			path.pathPoints[i].stopHere = false;
		}
		var follower = new GameObject("Follower").AddComponent<SimplePathFollower>();
		follower.path = path;
		return follower;
	}

	[Fact]
	public void FollowerHoldsAtAStopAndEndsAtTheLastPoint() {
		SimplePathFollower follower = FollowerOnPath(SimplePath.PathLoopStyle.NoLoop, 0, 1, 2);
		follower.path.pathPoints[1].stopHere = true;
		follower.path.pathPoints[1].waitDuration = 0.45f;
		// 0.1 a frame: the stop is reached by frame 12, and the hold lasts 23 frames.
		Steps(15);
		// After 15 frames the follower is partway through its hold at x 1.
		Assert.Equal(SimplePathFollower.PathPhase.Holding, follower.pathPhase);
		Assert.Equal(1, follower.transform.position.x, 4);
		Steps(15);
		Assert.Equal(1, follower.transform.position.x, 4);
		Steps(20);
		Assert.Equal(SimplePathFollower.PathPhase.Ended, follower.pathPhase);
		// By 50 frames the hold is over, and the follower has stopped for good at the last point.
		Assert.Equal(2, follower.transform.position.x, 4);
	}

	[Fact]
	public void LoopBackToStartHeadsForTheFirstPoint() {
		SimplePathFollower follower = FollowerOnPath(SimplePath.PathLoopStyle.LoopBackToStart, 0, 1, 2);
		Steps(26);
		// Past the last point the follower aims at index 0, and it is halfway back from 2 toward
		// 0.
		Assert.Equal(0, follower.pathIndex);
		Assert.Equal(1.5f, follower.transform.position.x, 3);
	}

	[Fact]
	public void PingPongTurnsAtBothEndsAndStaysOnASinglePoint() {
		SimplePathFollower follower = FollowerOnPath(SimplePath.PathLoopStyle.PingPong, 0, 1, 2);
		Steps(26);
		// After turning at the far end, it heads back toward point 1.
		Assert.False(follower.goingForwards);
		Assert.Equal(1, follower.pathIndex);
		Assert.Equal(1.5f, follower.transform.position.x, 3);
		Steps(20);
		// It has turned again at point 0 and is moving forwards at 0.5, toward point 1.
		Assert.True(follower.goingForwards);
		Assert.Equal(1, follower.pathIndex);
		Assert.Equal(0.5f, follower.transform.position.x, 3);
		// A second path that keeps the default empty name registers without an error.
		var errors = new StringWriter();
		TextWriter stderr = Console.Error;
		// Standard error goes to a StringWriter until the frames have run, so anything written to
		// it is caught.
		Console.SetError(errors);
		SimplePathFollower single = FollowerOnPath(SimplePath.PathLoopStyle.PingPong, 1);
		Steps(20);
		Console.SetError(stderr);
		// A ping-pong path with a single point keeps the follower on that point.
		Assert.Equal(1, single.transform.position.x, 4);
		Assert.Empty(errors.ToString());
	}

	[Fact]
	public void PathRegisteredLaterIsFoundByItsUuid() {
		SimplePathFollower follower = FollowerOnPath(SimplePath.PathLoopStyle.NoLoop, 5);
		SimplePath path = follower.path;
		follower.path = null;
		follower.pathToLoadOnStart = "later";
		// The path is inactive and has no uuid yet, so for three frames the follower cannot find
		// it and stays at 0.
		path.gameObject.SetActive(false);
		Steps(3);
		Assert.Equal(0, follower.transform.position.x);
		path.uuid = "later";
		path.gameObject.SetActive(true);
		// Once the path is active under the uuid later, one frame is enough for the follower to
		// pick it up and move 0.1.
		Steps(1);
		Assert.Same(path, follower.path);
		Assert.Equal(0.1f, follower.transform.position.x, 4);
		path.gameObject.SetActive(false);
		// The same uuid is registered again and the follower's path is cleared, which shows the
		// lookup repeats while path is null.
		path.gameObject.SetActive(true);
		follower.path = null;
		Steps(1);
		Assert.Same(path, follower.path);
	}

	[Fact]
	public void MoveRateIsScaledByThePointsRateModifier() {
		SimplePathFollower follower = FollowerOnPath(SimplePath.PathLoopStyle.NoLoop, 5);
		follower.path.pathPoints[0].rateModifier = 2;
		Steps(1);
		// A rate modifier of 2 doubles the step of 0.1 to 0.2.
		Assert.Equal(0.2f, follower.transform.position.x, 4);
	}
}
