/*
 * Gathers every ClampedFloatStat on this object into a lookup by id and registers itself in the
 * static collections dictionary under collectionId, so stats can be found from anywhere. init runs
 * from Awake and again from getStatObject, guarded by didInit, so lookups made before Awake still
 * work.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The most basic component for collecting all clamped float stats in the same gameobject
/// </summary>
public class StatCollection : MonoBehaviour {
	/// <summary>
	/// The id of this collection within the static dictionary of stat collection objects
	/// </summary>
	public string collectionId = "no_id_specified";
	/// <summary>
	/// Just an array of all the clamped float stat components on this gameobject - populated during init
	/// </summary>
	private ClampedFloatStat[] stats;
	/// <summary>
	/// Easy access dictionary for stats - populated during init
	/// </summary>
	private Dictionary<string, ClampedFloatStat> statsByName;
	/// <summary>
	/// Whether this component has been initialized or not
	/// </summary>
	private bool didInit = false;
	
	/// <summary>
	/// Whether this component has been registered to the collections list or not
	/// </summary>
	private bool didRegister;
	
	void Awake () {
		init();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Init this instance
	/// Grab all of the clamped float stats in the gameobject
	/// Fill in lists/dictionaries
	/// Register the collection itself
	/// </summary>
	void init () {
		if(didInit == false) {
			stats = this.GetComponents<ClampedFloatStat>();
			statsByName = new Dictionary<string, ClampedFloatStat>();
			//Fill in statsByName (requires stats reference from the call just before
			foreach(ClampedFloatStat stat in stats) {
				// Dictionary.Add throws if two stats on the object share an id.
				statsByName.Add(stat.id, stat);
			}
			// The first collection to claim an id keeps it; later ones are logged and left
			// unregistered, but they can still be used through a direct reference.
			if(collections.ContainsKey(collectionId) == false) {
				//Added here in awake in case init is called elsewhere
				collections.Add(collectionId, this);
			} else {
				//Inform developer but don't overwrite possible instances
				Debug.LogWarningFormat("Warning: stat-collection with id {0} has already been registered. Collection with duplicate id has been denied registration", collectionId);
			}
		}
		didInit = true;
	}
	
	/// <summary>
	/// Gets a clamped float stat component of the specified string name (id as it appears in the stat component itself - case sensetive)
	/// </summary>
	/// <returns>
	/// The stat object.
	/// </returns>
	/// <param name='name'>
	/// A string representing the unique id of the stat you're trying to access
	/// </param>
	public ClampedFloatStat getStatObject (string name) {
		init();
		// A name that is not present makes the indexer throw KeyNotFoundException.
		return statsByName[name];
	}
	
	/// <summary>
	/// When this gameobject gets destroyed - unregister it from the static active collections dictionary
	/// </summary>
	void OnDestroy() {
		// Checking for this instance instead of the id keeps a denied duplicate from removing the
		// registered collection when the duplicate is destroyed.
		if(collections.ContainsValue(this)) {
			//Clean collection if gameobject is destroyed
			collections.Remove(collectionId);
		}
	}
	
	/// <summary>
	/// Static collections dictionary for finding instances from anywhere 
	/// </summary>
	public static Dictionary<string, StatCollection> collections = new Dictionary<string, StatCollection>();
}
