// Stand-in for the Ultimate Button touch button: a button is held from its pointer-down to its pointer-up.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UltimateButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	static readonly HashSet<string> held = new HashSet<string>();
	public string buttonName;
	public void OnPointerDown(PointerEventData eventData) { held.Add(buttonName); }
	public void OnPointerUp(PointerEventData eventData) { held.Remove(buttonName); }
	/// <summary>True while the button of that name is held; false for an unknown name.</summary>
	public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
}
