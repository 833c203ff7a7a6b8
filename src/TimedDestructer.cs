/*
 * Picks a random lifetime between the min and max seconds when first enabled, or on each enable with
 * resetOnAwake, and, once it runs out, destroys this object, or only deactivates it when
 * disableOnTimeout is set.
 */
using UnityEngine;

/// <summary>
/// Basic boom (destroy gameobject after initialized/random time )
/// Will run once from start and will not retrigger after awakening again (negative active/deactive disabled unless specified)
/// </summary>
public class TimedDestructer : MonoBehaviour {
	/// <summary>
	/// The max seconds to destruct (end point - Random.Range(minSecondsToDestruct, maxSecondsToDestruct))
	/// </summary>
	public float maxSecondsToDestruct;
	/// <summary>
	/// The minimum seconds to destruct (start point - Random.Range(minSecondsToDestruct, maxSecondsToDestruct))
	/// </summary>
	public float minSecondsToDestruct;
	/// <summary>
	/// The seconds remaining to destruct
	/// </summary>
	private float timeRemaining;
	/// <summary>
	/// Whether we've been started yet or not
	/// </summary>
	private bool started = false;
	/// <summary>
	/// Whether this gameobject should be deactivated after minSeconds-maxSeconds passes
	/// Use this for stuff like a pooling system (inactive ready to spawn at will on awake)
	/// </summary>
	[Tooltip("Handy if you're using a pooling system")]
	public bool disableOnTimeout = false;
	/// <summary>
	/// Whether to reset the random delay to start down and begin timing the removal of our object
	/// Handy if you're using a pooling system
	/// </summary>
	[Tooltip("Handy if you're using a pooling system")]
	public bool resetOnAwake = false;
	
	/// <summary>
	/// Sets delay if it's the first start or if we're setup to reset on awake (each time we're enabled)
	/// </summary>
	void OnEnable () {
		if(resetOnAwake || !started) {
			// e.g. bounds of 2 and 4 give a lifetime somewhere from 2 to 4 s; equal bounds give a
			// fixed lifetime.
			timeRemaining = Random.Range(minSecondsToDestruct, maxSecondsToDestruct);
			started = true;
		}
	}
	/// <summary>
	/// If we have time decrement by delta and if we're out of time then destroy
	/// </summary>
	void Update () {
		timeRemaining -= Time.deltaTime;
		// Once deactivated, the object stops getting Update calls, so the timeout acts once;
		// Destroy takes effect at the end of the frame.
		if(timeRemaining <= 0) {
			if(disableOnTimeout) {
				gameObject.SetActive(false);
			} else {
				Destroy(gameObject);
			}
		}
	}
}
