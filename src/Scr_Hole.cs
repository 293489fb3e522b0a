using UnityEngine;

/// <summary>
/// Spins the hole at 100 degrees per second.
/// </summary>
public class Scr_Hole : MonoBehaviour {

    Transform tan;
    // Use this for initialization
    void Start () {
        tan = transform;
	}
	
	// Update is called once per frame
	void Update () {
        tan.Rotate(new Vector3(0, 0, 100 * Time.deltaTime));
	}
}
