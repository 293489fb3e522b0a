/*
 * Holds a bullet's shooter, damage and speed for rafts to read on hit. On start it reparents under
 * the AmmMap object, and on destroy it spawns effBome for one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScrAmm : MonoBehaviour {
    public GameObject player_ref;
    public float hp, atk, speed;
    public GameObject effBome;

    // Use this for initialization
    void Start () {
        transform.SetParent(GameObject.FindGameObjectWithTag("AmmMap").transform, false);
    }

    private void OnDestroy() {
        Effect();
    }
    public void Effect() {
        Destroy(Instantiate(effBome, transform.position, Random.rotation), 1f);
    }
}
