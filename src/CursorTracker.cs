/*
 * Each frame casts the mouse ray from a camera against one collider and moves the tracker object
 * to the hit point, hiding it when the ray misses.
 */
using UnityEngine;

public class CursorTracker : MonoBehaviour {
	public Camera sourceCamera;
	public Collider territory;
	public GameObject tracker;
	
	private Vector3 lastPos;

	// Use this for initialization
	void Start () {
		// Falls back to a camera on this object, then to the main camera.
		if (this.sourceCamera == null) {
			this.sourceCamera = GetComponent<Camera>();
		}
		if (this.sourceCamera == null) {
			this.sourceCamera = Camera.main;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The debug ray uses the position stored by the previous refresh, so it trails by one
		// frame.
		Ray forMouse = this.sourceCamera.ScreenPointToRay (lastPos);
		Debug.DrawRay(forMouse.origin, forMouse.direction * 1000, Color.yellow);
		RefreshAtPos(Input.mousePosition);
	}
	
	// Public API
	public void RefreshAtPos (Vector3 pos) {
		Ray forMouse = this.sourceCamera.ScreenPointToRay (pos);
		RaycastHit hit = new RaycastHit();
		// Only territory is tested, so other colliders in front never block the ray.
		if (territory.Raycast (forMouse, out hit, float.MaxValue)) {
			tracker.transform.position = hit.point;
			tracker.SetActive(true);
		} else {
			tracker.SetActive(false);
		}
		lastPos = pos;
	}
}
