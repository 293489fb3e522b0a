using UnityEngine;

/// <summary>
/// Spins the object clockwise at 200 degrees per second.
/// </summary>
public class Scr_AmmRo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.back * 200 * Time.deltaTime);
	}
}
