/*
 * Gives the world positions of a node and of its two assigned point transforms.
 */
using UnityEngine;

public class BezierNode : MonoBehaviour {
	public Transform point0;
	public Transform point1;

	public Vector3 GetPosition() {
		return transform.position;
	}
	
	public Vector3 GetPoint0() {
		return point0.position;
	}
	
	public Vector3 GetPoint1() {
		return point1.position;
	}
}
