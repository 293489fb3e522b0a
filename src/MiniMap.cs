/*
 * Sends a minimap camera into a new 256×256 render texture with a 16-bit depth buffer and shows
 * that texture on a RawImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMap : MonoBehaviour {
	public RawImage rawimage;
	public RenderTexture rt;
	public Camera cam;
	void Start(){
		rt = new RenderTexture(256,256,16);
		cam.targetTexture = rt;
		rt.Release();
		rawimage.texture = rt;
	}
	private void ReText(){
		cam.gameObject.active = true;
		rt.Release();
		rawimage.texture = rt;
		cam.gameObject.active = false;
	}
}
