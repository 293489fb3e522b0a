/*
 * Spins the object 5 degrees about z every frame, so speed follows frame rate.
 */
using UnityEngine;

public class ScrRot : MonoBehaviour {

	private Transform tan;
	void Start () {
		tan = transform;
	}
	void Update () {
		tan.Rotate (0, 0, 5);
	}
}
