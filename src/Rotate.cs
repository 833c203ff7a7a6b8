/*
 * Spins this object about one local axis at speed degrees per second; 10 gives a full turn in 36
 * seconds.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public float speed = 10;
	public whichWayToRotate way;
	public enum whichWayToRotate : int { AroundX, AroundY, AroundZ }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		switch (this.way)
		{
		case whichWayToRotate.AroundX :
			// Scaling by deltaTime keeps the rate independent of frame rate.
			transform.Rotate(Vector3.right * Time.deltaTime * speed);
			break;
		case whichWayToRotate.AroundY :
			transform.Rotate(Vector3.up * Time.deltaTime * speed);
			break;
		case whichWayToRotate.AroundZ :
			transform.Rotate(Vector3.forward * Time.deltaTime * speed);
			break;
		}
	}
}
