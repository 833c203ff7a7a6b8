/*
 * Controls global game speed through one persistent instance. The Rate property clamps the value
 * and writes it to Time.timeScale and the physics step, ForceTimeRate sets it at once,
 * SlideTimeRate eases it over real seconds that Update advances, and Pause and Unpause store and
 * restore it. The first instance claims the static instance field and survives scene loads, later
 * ones destroy themselves, and Start raises OnInit for subscribers.
 */
using UnityEngine;

/// <summary>
/// The time wiggler allows for time stuff like time shifting, regulation, slow, pause, etc
/// The component must be manually added to a gameobject used as the key stone of your game
/// </summary>
public class TimeWiggler : MonoBehaviour {
	/// <summary>
	/// The time wiggler singleton
	/// </summary>
	public static TimeWiggler instance;
	
	public delegate void InitAction();
	/// <summary>
	/// The On init action - called when the time wiggler is started
	/// </summary>
	public static event InitAction OnInit;
	
	/// <summary>
	/// How long the time shift should take in seconds
	/// </summary>
	private float timeshiftDuration;
	
	/// <summary>
	/// Time shift duration complete - up to timeshiftDuration irl seconds
	/// </summary>
	private float timeshiftDurationComplete;
	
	/// <summary>
	/// Whether we're currently shifting in time or not
	/// </summary>
	private bool isShifting;
	/// <summary>
	/// Whether the time wiggler has been paused or not
	/// </summary>
	public bool isPaused;
	/// <summary>
	/// The timestep per second
	/// </summary>
	private float rate = 1f;
	/// <summary>
	/// The default physics timestep
	/// </summary>
	private float defaultPhysicsTimestep = 0.02f;
	/// <summary>
	/// The starting rate of timeshift
	/// </summary>
	private float timeshiftStartRate = 1f;
	/// <summary>
	/// The timeshift end rate
	/// </summary>
	private float timeshiftEndRate = 1f;
	/// <summary>
	/// The pre pause rate - for when it's time to unpause it
	/// </summary>
	private float prePauseRate = 1f;
	
	public string pauseButtonName = "Pause";
	
	//Public singleton pattern time control -> jump to rate -> slide to rate in duration
	//Basic pausing etc
	public float Rate {
		get { return this.rate; }
		set {
			// Negative rates clamp to 0, which stops scaled time.
			if(value < 0f) {
				this.rate = 0f;
			} else {
				this.rate = value;
			}
			adjustTimeFlow(rate);
		}
	}
	
	/// <summary>
	/// On awake the time wiggler should dictate its power as the singleton,
	/// It will destroy itself if we already have a world wiggler set up through @instance
	/// otherwise it stays alive on scene transition
	/// </summary>
	void Awake () {
		if(instance) {
			// Destroy takes effect later, so this return keeps the duplicate from overwriting
			// instance or being kept across loads.
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// Invokes the init action if there are any supporter
	/// </summary>
	void Start () {
		// Subscribers must register before this Start runs; later subscribers never get OnInit
		// from this instance.
		if(OnInit != null) {
			OnInit();
		}
	}
	
	/// <summary>
	/// Time control -> 
	/// While we're shifting time add the unscaled time since last frame then calculate the time passage based on that
	/// Also listen for optional pause input
	/// </summary>
	void Update () {
		if(!isPaused && isShifting) {
			// Unscaled time keeps the slide moving even while Rate is near 0; while paused, the
			// slide keeps its progress and resumes on Unpause.
			timeshiftDurationComplete += Time.unscaledDeltaTime;
			if(timeshiftDurationComplete >= timeshiftDuration) {
				Rate = timeshiftEndRate; //Out of bounds so complete - set to end value
				isShifting = false;
			} else {
				// e.g. sliding from 1 to 0.2 over 2 s sets Rate to 0.8 after 0.5 s, since the
				// fraction is 0.25.
				Rate = Mathf.Lerp(timeshiftStartRate, timeshiftEndRate, timeshiftDurationComplete/timeshiftDuration);
			}
		}
		// An empty pauseButtonName turns off the pause key.
		if(pauseButtonName.Length > 0) {
			if(Input.GetButtonDown(pauseButtonName)) {
				if(isPaused) {
					Unpause();
				} else {
					Pause();
				}
			}
		}
	}
	
	/// <summary>
	/// Adjusts the time flow (physics timestep and time scale 
	/// </summary>
	/// <param name='newRate'>
	/// New timeflow rate
	/// </param>
	void adjustTimeFlow (float newRate) {
		Time.timeScale = newRate;
		if(newRate > 0) {
			// Scaling fixedDeltaTime with the rate keeps physics stepping 50 times per real
			// second, e.g. rate 0.5 gives 0.01; at rate 0 it keeps its previous value.
			Time.fixedDeltaTime = newRate * defaultPhysicsTimestep;
		}
	}
	
	/// <summary>
	/// Forces a time rate
	/// Stops shifting always
	/// </summary>
	/// <param name='newRate'>
	/// New rate
	/// </param>
	public void ForceTimeRate (float newRate) {
		Rate = newRate;
		isShifting = false;
	}
	
	/// <summary>
	/// Slides the time rate from immediately at the start rate to the end rate over duration in seconds (using unscaled delta time as timer)
	/// </summary>
	/// <param name='startRate'>
	/// Start rate
	/// </param>
	/// <param name='endRate'>
	/// End rate
	/// </param>
	/// <param name='duration'>
	/// How long to take to get there in seconds
	/// </param>
	public void SlideTimeRate (float startRate, float endRate, float duration) {
		Rate = startRate;
		timeshiftStartRate = startRate;
		timeshiftEndRate = endRate;
		timeshiftDuration = duration;
		timeshiftDurationComplete = 0f;
		isShifting = true;
	}
	
	/// <summary>
	/// Pause gameplay by setting the time rate to 0 and marking us as pausing
	/// You must account for pause state in your own systems much like turn based scenarios
	/// </summary>
	public void Pause () {
		// A second Pause while already paused records 0 here, so the following Unpause restores 0.
		prePauseRate = this.Rate;
		Rate = 0f;
		isPaused = true;
	}
	
	/// <summary>
	/// Unpause gameplay by returning the time rate to what it was before pausing and turning off the pause flag
	/// </summary>
	public void Unpause () {
		Rate = prePauseRate;
		isPaused = false;
	}
}
