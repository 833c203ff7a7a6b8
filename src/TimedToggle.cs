/*
 * Alternately activates and deactivates target, keeping it on for timeOn seconds and off for
 * timeOff seconds, with isOn tracking the current state.
 */
using UnityEngine;

public class TimedToggle : MonoBehaviour {
	public float timeOn = 1;
	public float timeOff = 1;
	private float timeRemaining;
	public bool isOn = false;
	public GameObject target;
	/// <summary>
	/// Whether to switch off and deactivate the target when this object is disabled
	/// </summary>
	public bool resetOnDisable = false;

	void Start () {
		if(isOn) {
			timeRemaining = timeOn;
		} else {
			timeRemaining = timeOff;
		}
	}
	
	void Update () {
		timeRemaining -= Time.deltaTime;
		while(timeRemaining <= 0) {
			isOn = !isOn;
			if(isOn) {
				timeRemaining += timeOn;
			} else {
				timeRemaining += timeOff;
			}
			target.SetActive(isOn);
		}
	}
	
	void OnDisable() {
		if(resetOnDisable) {
			isOn = false;
			// Zeroing the timer makes the first Update after re-enabling flip isOn back to true
			// and activate target.
			timeRemaining = 0;
			target.SetActive(isOn);
		}
	}
}
