/*
 * Float stat held within [min, max]; every write through value clamps it and notifies the
 * listener, and both Start and the optional per-second drift in Update write through that path.
 */
using UnityEngine;

public class ClampedFloatStat : MonoBehaviour {
	public delegate void ClampedFloatUpdated(float newValue,float lastValue, ClampedFloatStat clampedFloatStat);
	public ClampedFloatUpdated listener;
	
	private float m_val;
	
	public float min = 0;
	public float incrementsPerSecond = 0;
	public bool applyIncrements = false;
	public float defaultValue = 0;
	public string id = "missing_id";
	public float max = 1;

	public float value {
		set {
			float lastVal = this.m_val;
			float newVal = Mathf.Min(this.max, Mathf.Max(this.min, value));
			// The listener runs before the new value is stored, so reading value inside it still
			// gives the previous one; with max 1, writing 1.3 reports 1.
			if (listener != null) {
				listener(newVal, lastVal, this);
			}
			this.m_val = newVal;
		}
		get { return this.m_val; }
	}
	
	void Start () {
		this.value = defaultValue;
	}
	
	void Update () {
		if (applyIncrements) {
			this.value = value + (incrementsPerSecond * Time.deltaTime);
		}
	}
}
