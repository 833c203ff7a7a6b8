using UnityEngine;
using Xunit;

public class QueryTests : SceneTest {
	/// <summary>
	/// Makes a named object with a collider at the given position and layer.
	/// </summary>
	static GameObject Box(string name, Vector3 position, int layer = 0) {
		var obj = new GameObject(name) { layer = layer };
		obj.transform.position = position;
		obj.AddComponent<Collider>();
		return obj;
	}

	[Fact]
	public void EraserZoneDestroysWhatOverlapsItsBoxOnItsLayers() {
		EraserZone3D eraser = new GameObject("Eraser").AddComponent<EraserZone3D>();
		// Only layer 8 is in the filter.
		eraser.filter = 1 << 8;
		GameObject inside = Box("Inside", new Vector3(0.2f, 0, 0), 8);
		GameObject otherLayer = Box("Other layer", new Vector3(0.2f, 0, 0));
		// As unit boxes, Inside spans x from -0.3 to 0.7 and Just outside spans 0.6 to 1.6.
		GameObject justOutside = Box("Just outside", new Vector3(1.1f, 0, 0), 8);
		Steps(1);
		Assert.False(inside);
		Assert.True(otherLayer);
		Assert.True(justOutside);
	}

	[Fact]
	public void ScaleNearbyObjectsScalesByDistanceWithAFalloff() {
		ScaleNearbyObjects scaler = new GameObject("Magnifier").AddComponent<ScaleNearbyObjects>();
		GameObject near = Box("Near", new Vector3(2, 0, 0));
		GameObject midway = Box("Midway", new Vector3(0, 6.5f, 0));
		GameObject far = Box("Far", new Vector3(0, 0, 12));
		// Far starts at half scale, so a scale still at 0.5 after the frame shows it was left
		// alone.
		far.transform.localScale = Vector3.one * 0.5f;
		Steps(1);
		Assert.Equal(2, near.transform.localScale.x, 4);
		Assert.Equal(1.5f, midway.transform.localScale.x, 4);
		Assert.Equal(0.5f, far.transform.localScale.x);
	}

	static CursorTracker Tracker() {
		var camera = new GameObject("Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		CursorTracker tracker = camera.AddComponent<CursorTracker>();
		tracker.territory = Box("Board", Vector3.zero).GetComponent<Collider>();
		// The board's collider spans -5 to 5 in x and y and -0.5 to 0.5 in z, so a ray from the
		// camera meets its face at z -0.5.
		tracker.territory.transform.localScale = new Vector3(10, 10, 1);
		tracker.tracker = new GameObject("Pointer");
		return tracker;
	}

	[Fact]
	public void CursorTrackerSitsWhereTheMousesRayHitsTheTerritory() {
		CursorTracker tracker = Tracker();
		Input.mousePosition = new Vector3(400, 300, 0);
		Steps(1);
		Assert.True(tracker.tracker.activeSelf);
		// The centre pixel gives a ray straight along z from -10, which meets the face 9.5 units
		// out.
		Assert.Equal(new Vector3(0, 0, -0.5f).ToString(), tracker.tracker.transform.position.ToString());
	}

	[Fact]
	public void CursorTrackerHidesOnAMissAndRefreshesAtAGivenPoint() {
		CursorTracker tracker = Tracker();
		Input.mousePosition = new Vector3(800, 300, 0);
		Steps(1);
		// At pixel 800 the ray leans 400 × tan 30° / 300 ≈ 0.77 units right for each unit ahead.
		// That puts it about 7.3 right at the face, past the board's edge of 5, so the pointer is
		// hidden.
		Assert.False(tracker.tracker.activeSelf);
		// 150 pixels right of centre, with 300 pixels for tan 30 degrees, 9.5 units ahead.
		tracker.RefreshAtPos(new Vector3(550, 300, 0));
		Assert.True(tracker.tracker.activeSelf);
		// x = 150 × tan 30° / 300 × 9.5 ≈ 2.74.
		Assert.Equal(new Vector3(2.74f, 0, -0.5f).ToString(), tracker.tracker.transform.position.ToString());
	}

	[Fact]
	public void CursorClaimerHidesAndLocksReleasesOnEscapeAndClaimsOnClick() {
		new GameObject("Claimer").AddComponent<CursorClaimer>();
		Steps(1);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.False(Cursor.visible);
		Input.Press(KeyCode.Escape);
		// Two frames after Escape, the cursor is free and shown.
		Steps(2);
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Assert.True(Cursor.visible);
		// Clicking mouse button 0 claims the cursor again.
		Input.Press(0);
		Steps(1);
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Assert.False(Cursor.visible);
	}

	[Fact]
	public void CursorClaimerConfinesRatherThanLocksWhenLockPositionIsOff() {
		CursorClaimer claimer = new GameObject("Claimer").AddComponent<CursorClaimer>();
		claimer.lockPosition = false;
		claimer.constrainToWindow = true;
		Steps(1);
		// With lockPosition off and constrainToWindow on, the cursor is confined instead of
		// locked.
		Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
	}
}
