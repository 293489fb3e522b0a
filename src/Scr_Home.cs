/*
 * Holds home_int and the typeHome kinds none, home, travel, prison and lukky; Start does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scr_Home : MonoBehaviour
{
    public int home_int;

    // Use this for initialization
    void Start()
    {

    }

    public enum typeHome
    {
        none, home, travel, prison, lukky
    }

}
