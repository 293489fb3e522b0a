// Stand-in for SensorToolkit's range sensor: Pulse detects the scene's active objects within range, leaving out
// the sensor's own raft (the root of its hierarchy); GetNearestByTag picks the nearest of them with a tag.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SensorToolkit {
	public class Sensor : MonoBehaviour {
		public float range;
		GameObject[] detected = new GameObject[0];
		static Transform Root(Transform t) {
			while (t.parent is not null) t = t.parent;
			return t;
		}
		public void Pulse() {
			Transform own = Root(transform);
			detected = Object.FindObjectsOfType<Transform>()
				.Where(t => Root(t) != own && Vector3.Distance(t.position, transform.position) <= range)
				.Select(t => t.gameObject).ToArray();
		}
		public GameObject GetNearestByTag(string tag) {
			return detected.Where(g => g && g.activeInHierarchy && g.tag == tag)
				.OrderBy(g => Vector3.Distance(g.transform.position, transform.position)).FirstOrDefault();
		}
	}
}
