/*
 * Global publish–subscribe hub: one static delegate shared by every instance holds the handlers,
 * and broadcast hands the event asset itself to each of them.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "BroadcastEvent")]
public class BroadcastEvent : ScriptableObject {
	public delegate void BroadcastHandler(BroadcastEvent broadcastEvent);
	public static BroadcastHandler broadcastHandlers;

	public static void AddHandler(BroadcastHandler l) { broadcastHandlers += l; }
	public static void RemoveHandler(BroadcastHandler l) { broadcastHandlers -= l; }
	public static void broadcast(BroadcastEvent broadcastEvent) {
		// With no handlers registered the delegate is null, so nothing is invoked.
		if (broadcastHandlers != null) {
			broadcastHandlers(broadcastEvent);
		}
	}
}
