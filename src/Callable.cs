/*
 * Base callable asset whose default Call only logs the sender and the call string.
 */
using UnityEngine;

public class Callable : ScriptableObject {
	public virtual void Call(string callString, GameObject sender) {
		Debug.LogFormat("{0}({1}) called to say {2}", sender.name, sender, callString);
	}
}
