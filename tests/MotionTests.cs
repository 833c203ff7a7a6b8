/*
 * Checks motion components frame by frame: spring following, constant rotation, scale oscillation
 * and mouse look. It also checks a random starting push, timed resets of a rigid body and a timed
 * on/off toggle. Most tests run fixed frames through Steps, while Engine.Step sets exact elapsed
 * times for the timing checks.
 */
using UnityEngine;
using Xunit;

public class MotionTests : SceneTest {
	[Theory]
	[InlineData(0.01f, 0.594f)]
	[InlineData(0.5f, 0.396f)]
	public void FollowerSpringsTowardTheTargetOnTheChosenAxesAndSleepsUnderTheThreshold(float sleepThreshold, float x) {
		Follower follower = new GameObject("Camera").AddComponent<Follower>();
		follower.rootTransform = follower.transform;
		follower.targetTransform = new GameObject("Target").transform;
		follower.targetTransform.position = new Vector3(10, 5, 0);
		follower.followY = false;
		follower.springStiffness = 1;
		follower.sleepThreshold = sleepThreshold;
		// A velocity of 0.2 after one frame; the next adds 0.196 to what damping leaves of it, unless it slept.
		Steps(2);
		// With threshold 0.01, the second frame adds 0.196 to the 0.198 that damping leaves, so x
		// = 0.2 + 0.394 = 0.594. With 0.5, the velocity of 0.2 is under the threshold, so only
		// 0.196 is added and x = 0.396.
		Assert.Equal(x, follower.transform.position.x, 4);
		// followY is off, so y stays at 0 even though the target is at 5.
		Assert.Equal(0, follower.transform.position.y);
	}

	[Theory]
	[InlineData(Rotate.whichWayToRotate.AroundX, 45, 0, 0)]
	[InlineData(Rotate.whichWayToRotate.AroundY, 0, 45, 0)]
	[InlineData(Rotate.whichWayToRotate.AroundZ, 0, 0, 45)]
	public void RotateTurnsAboutItsAxisAtSpeedDegreesASecond(Rotate.whichWayToRotate way, float x, float y, float z) {
		Rotate rotate = new GameObject("Wheel").AddComponent<Rotate>();
		rotate.way = way;
		rotate.speed = 90;
		// Two frames of 0.25 s at 90 degrees a second give 45 degrees about the chosen axis.
		Steps(2, 0.25f);
		Assert.Equal(new Vector3(x, y, z).ToString(), rotate.transform.localEulerAngles.ToString());
	}

	[Fact]
	public void ScaleOscillatorSwingsBetweenItsMultipliersOfTheStartingScale() {
		ScaleOscillator oscillator = new GameObject("Heart").AddComponent<ScaleOscillator>();
		oscillator.transform.localScale = Vector3.one * 2;
		oscillator.minMultiplier = 0.5f;
		oscillator.maxMultiplier = 2;
		// Multipliers of 0.5 and 2 applied to the starting scale of 2 bound the swing to 1 and 4.
		Engine.Step(0.1f);
		Assert.Equal(2.5f, oscillator.transform.localScale.x, 4);
		Engine.Step(Mathf.PI / 2);
		Assert.Equal(4, oscillator.transform.localScale.y, 4);
		// The peak of 4 and the trough of 1 are π seconds apart, half a sine period.
		Engine.Step(Mathf.PI);
		Assert.Equal(1, oscillator.transform.localScale.z, 4);
	}

	[Fact]
	public void MouseLookTurnsWithTheMouseAndClampsY() {
		MouseLookDesktop look = new GameObject("Head").AddComponent<MouseLookDesktop>();
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", 2);
		Steps(1);
		// One unit of Mouse X turns 15 degrees of yaw. Two units of Mouse Y pitch up 30 degrees,
		// shown as 330.
		Assert.Equal(new Vector3(330, 15, 0).ToString(), look.transform.localEulerAngles.ToString());
		Input.SetAxis("Mouse Y", 10);
		Steps(1);
		// Ten units of Mouse Y would go far past the limit, so the pitch is clamped at 60 degrees,
		// shown as 300.
		Assert.Equal(new Vector3(300, 15, 0).ToString(), look.transform.localEulerAngles.ToString());
	}

	[Fact]
	public void MouseLooksSingleAxisModesTurnOneAxisAndABodysRotationIsFrozen() {
		MouseLookDesktop lookX = new GameObject("Body").AddComponent<MouseLookDesktop>();
		lookX.axes = MouseLookDesktop.RotationAxes.MouseX;
		Rigidbody body = lookX.gameObject.AddComponent<Rigidbody>();
		MouseLookDesktop lookY = new GameObject("Head").AddComponent<MouseLookDesktop>();
		lookY.axes = MouseLookDesktop.RotationAxes.MouseY;
		lookY.transform.localEulerAngles = new Vector3(0, 20, 0);
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", -10);
		Steps(1);
		// MouseX mode turns only the yaw. MouseY mode keeps the yaw of 20 and clamps the pitch
		// from -10 units of Mouse Y at 60 degrees the other way.
		Assert.Equal(new Vector3(0, 15, 0).ToString(), lookX.transform.localEulerAngles.ToString());
		// A Rigidbody on the looking object gets its rotation frozen.
		Assert.True(body.freezeRotation);
		Assert.Equal(new Vector3(60, 20, 0).ToString(), lookY.transform.localEulerAngles.ToString());
	}

	[Fact]
	public void RandomForceOnStartPushesWithinItsBounds() {
		RandomForceOnStart pusher = new GameObject("Ball").AddComponent<RandomForceOnStart>();
		Rigidbody body = pusher.gameObject.AddComponent<Rigidbody>();
		pusher.forceMin = new Vector2(100, 200);
		pusher.forceMax = new Vector2(150, 250);
		pusher.torqueMin = new Vector3(-50, 0, 50);
		pusher.torqueMax = new Vector3(-50, 0, 100);
		Steps(1);
		// A body of mass 1 for one physics step of 0.02 s.
		Assert.InRange(body.velocity.x, 2, 3);
		Assert.InRange(body.velocity.y, 4, 5);
		Assert.Equal(0, body.velocity.z);
		Assert.Equal(-1, body.angularVelocity.x, 4);
		Assert.InRange(body.angularVelocity.z, 1, 2);
	}

	static void Knock(Rigidbody body) {
		// Moves, turns and rescales the body and sets it moving and spinning, so a reset has
		// something to undo on every field.
		body.transform.position = new Vector3(3, 1, 0);
		body.transform.localEulerAngles = new Vector3(0, 0, 90);
		body.transform.localScale = Vector3.one * 2;
		body.velocity = body.angularVelocity = Vector3.one;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TimedPhysicsResetPutsTheBodyBackEveryDurationOrOnce(bool repeat) {
		TimedPhysicsReset reset = new GameObject("Ball").AddComponent<TimedPhysicsReset>();
		reset.transform.position = new Vector3(0, 5, 0);
		reset.duration = 1;
		reset.repeat = repeat;
		Rigidbody body = reset.gameObject.AddComponent<Rigidbody>();
		// Half of the 1 s duration passes before the knock, so the next 0.5 s reaches the first
		// reset.
		Engine.Step(0.5f);
		Knock(body);
		Engine.Step(0.5f);
		Assert.Equal(new Vector3(0, 5, 0).ToString(), reset.transform.position.ToString());
		Assert.Equal(Vector3.zero.ToString(), reset.transform.localEulerAngles.ToString());
		Assert.Equal(Vector3.one.ToString(), reset.transform.localScale.ToString());
		Assert.Equal(0, body.velocity.magnitude + body.angularVelocity.magnitude);
		Knock(body);
		// At 1.6 s the second knock still stands.
		Engine.Step(0.6f);
		Assert.Equal(1, reset.transform.position.y);
		Engine.Step(0.4f);
		// At 2 s a repeating reset puts y back to 5, while a single reset leaves the knocked y of
		// 1.
		Assert.Equal(repeat ? 5 : 1, reset.transform.position.y);
	}

	/// <summary>
	/// The target starts inactive, and the toggle is set to 1 s on and 2 s off.
	/// </summary>
	static TimedToggle Blinker() {
		TimedToggle toggle = new GameObject("Blinker").AddComponent<TimedToggle>();
		toggle.target = new GameObject("Light");
		toggle.target.SetActive(false);
		toggle.timeOn = 1;
		toggle.timeOff = 2;
		return toggle;
	}

	[Fact]
	public void TimedToggleSwitchesTheTargetOnAndOff() {
		TimedToggle toggle = Blinker();
		Engine.Step(1);
		// After 1 s the target is still off. It turns on at 2 s and off again at 3 s, one second
		// later.
		Assert.False(toggle.target.activeSelf);
		Engine.Step(1);
		Assert.True(toggle.target.activeSelf);
		Engine.Step(1);
		Assert.False(toggle.target.activeSelf);
	}

	[Fact]
	public void TimedToggleCatchesUpInALongFrameAndResetsOnDisable() {
		TimedToggle toggle = Blinker();
		toggle.resetOnDisable = true;
		// One frame of 3.5 s runs through the whole 2 s off and 1 s on, and ends off again.
		Engine.Step(3.5f);
		Assert.False(toggle.isOn);
		Assert.False(toggle.target.activeSelf);
		Engine.Step(1.5f);
		// At 5 s the 2 s off phase that began at 3 s ends, so the target is on.
		Assert.True(toggle.target.activeSelf);
		toggle.gameObject.SetActive(false);
		Assert.False(toggle.isOn);
		// With resetOnDisable set, disabling the toggle turns the target off at once.
		Assert.False(toggle.target.activeSelf);
		toggle.gameObject.SetActive(true);
		Engine.Step(0.02f);
		// After re-enabling, one short frame is enough for the target to come back on.
		Assert.True(toggle.target.activeSelf);
	}
}
