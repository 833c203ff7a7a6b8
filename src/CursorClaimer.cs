/*
 * Each frame, Escape releases and a left click claims the cursor, then lock state and visibility
 * are applied from claimCursorNow.
 */
using UnityEngine;

public class CursorClaimer : MonoBehaviour {
	public bool constrainToWindow;
	public bool claimCursorNow = true;
	public bool releaseOnEscape = true;
	public bool claimOnClick = true;
	public bool lockPosition = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (releaseOnEscape && Input.GetKeyDown(KeyCode.Escape)) {
			claimCursorNow = false;
		}
		// Click is checked after Escape, so pressing both in one frame claims.
		if (claimOnClick && Input.GetMouseButtonDown(0)) {
			claimCursorNow = true;
		}
		if(claimCursorNow) {
			// Locking wins over confining; with both off, a claimed cursor is hidden but keeps its
			// current lock state.
			if (this.lockPosition) {
				Cursor.lockState = CursorLockMode.Locked;
			} else if (constrainToWindow) {
				Cursor.lockState = CursorLockMode.Confined;
			}
			Cursor.visible = false;
		} else {
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}
}
