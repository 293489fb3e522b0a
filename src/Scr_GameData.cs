/*
 * Game settings asset, loaded from the Resources asset GameSetting on first access to In and then
 * cached in instance. The crate, jet and gun lists are the prefab pools that ins_box draws from by
 * name; lower raft-score tiers use only their front entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scr_GameData : ScriptableObject {
    public static Scr_GameData instance;
    [SerializeField]
    public string verPhoton;

    [SerializeField]
    public List<GameObject> itemBox = new List<GameObject>();
    [SerializeField]
    public List<GameObject> itemJet = new List<GameObject>();
    [SerializeField]
    public List<GameObject> itemGun = new List<GameObject>();
    [SerializeField]
    public List<GameObject> itemArmor = new List<GameObject>();
    [SerializeField]
    public List<Vector3> mapbox = new List<Vector3>();
    public static Scr_GameData In {
        get {
            if (instance == null) {

                instance = Resources.Load("GameSetting") as Scr_GameData;

            }
            return instance;
        }
    }
}
