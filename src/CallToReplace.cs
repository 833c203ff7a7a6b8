/*
 * Callable that swaps the sender for a random prefab from a SpawnCollection at the sender's
 * position, optionally copying rotation, scale and parent, then destroys the sender.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "CallToReplace")]
public class CallToReplace : Callable {
	public SpawnCollection replacements;
	
	public bool matchScale;
	public bool matchRotation = true;
	public bool matchParent = true;
	
	public override void Call(string callString, GameObject sender)
	{
		var transform = sender.transform;
		var obj = this.replacements.spawnRandom();
		obj.transform.position = transform.position;
		if (this.matchRotation) {
			obj.transform.rotation = transform.rotation;
		}
		if (this.matchScale) {
			obj.transform.localScale = transform.localScale;
		}
		if (this.matchParent) {
			// Passing true keeps the world pose just copied rather than reinterpreting it in the
			// parent's space.
			obj.transform.SetParent(transform.parent, true);
		}
		Destroy(sender);
	}
}
