using UnityEngine;

public class ScrCraftRobot : MonoBehaviour {

	public Transform robot;

	// Use this for initialization
	void Start () {
		// Lays out a 15-wide, 11-high grid of border cells: x from -3 to 11, y from 4 down to -6.
		for (int y = 0; y < 11; y++) {
			for (int x = 0; x < 15; x++) {
				GameObject b = Instantiate(Resources.Load ("border")
				                           ,new Vector3(-3+x,4-y,0)
				                           ,Quaternion.identity
				                           ) as GameObject;
				// With worldPositionStays false, those positions are local to robot.
				b.transform.SetParent(robot,false);
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
