/*
 * Holds two nested enums, for part kinds and for four directions.
 */
using UnityEngine;

public class ScrType : MonoBehaviour {

	public enum type_box
	{
		none,
		hero,
		box,
		jet,
		gun,
		armor,
	};

	public enum type_dir
	{
		up,
		down,
		right,
		left,
	}
}
