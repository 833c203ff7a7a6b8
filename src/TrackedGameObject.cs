/*
 * Registers this GameObject in the static trackedObjects dictionary under uuid when it is enabled, and
 * removes that entry when the component is disabled, so other code can look objects up by id.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attach this component to a gameobject with a uuid you specify in the inspector to add the gameobject
/// to the trackedObjects static dictionary for your project
/// </summary>
public class TrackedGameObject : MonoBehaviour {
	/// <summary>
	/// A unique id for this gameobject to refer to in the static trackedObjects dictionary
	/// NAMING CONVENTION RECOMMENDATION: type_id_checksum where
	/// Type - the structured object type for instance: room, player, npc, item and so on
	/// id - a lowercase alphanumeric string identifying the individual instance you're referencing
	/// checksum - a lowercase alphanumeric string (could be something as simple as the first of two id groups code) that collisionlessly and predictably integrates the above two
	/// fields and can thus be used as a "matching" check
	/// npc_joey_110868
	/// npc_johndoe_110868
	/// item_lethaldagger_112437
	/// player_coolkid24_110868
	/// </summary>
	public string uuid;
	/// <summary>
	/// A string representing the dictionary category of trackedObjects, a string identifying the structured type of the referenced
	/// item's uuid, for example: npc_id_110870 would be under the "npc" category... you dig
	/// </summary>
	public string dictionaryId;
	
	/// <summary>
	/// The static tracked objects dictionary - all instances of TrackedGameObject add their gameobject on enable mapped to their uuid.
	/// The gameobject is removed from the dictionary when the component is disabled
	/// </summary>
	public static Dictionary<string, GameObject> trackedObjects = new Dictionary<string, GameObject>();

	void Awake () {
	}
	
	void OnEnable () {
        // Dictionary.Add throws if another tracked object already holds this uuid; each re-enable
        // adds the object back.
        trackedObjects.Add(uuid, this.gameObject);
	}
	
	void OnDisable () {
        // Remove returns false when the uuid is absent, and disabling also happens before
        // destruction, so destroyed objects leave the dictionary too.
        trackedObjects.Remove(uuid);
	}
	
	void OnDestroy() {
	}
}
