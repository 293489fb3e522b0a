/*
 * Makes one crate or hero part of a raft work over the network. On creation it finds its raft from
 * the view ID in the instantiation data and parents under that raft's box container, retrying once
 * after five seconds. The owner adds the crate's speed and turn bonuses to the raft in Start and
 * removes them in OnDestroy. The owner's hero part runs a repeating pass: it clears every crate's
 * ToHero flag, spreads the flag from the hero through matching connection points with GetBox, then
 * destroys crates left unlinked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrBox : Photon.MonoBehaviour {
    /// <summary>
    /// point is taken off Scr_InventoryCraft's total when this crate is destroyed in room_craft.
    /// </summary>
    public int order, point;
    public float hp, hpmax, addSpeed, addRotate;
    public ScrType.type_box typebox;
    bool quit;
    /// <summary>
    /// Marks a crate linked to the hero during the current CheckToHero pass; crates still unmarked
    /// at the end of a pass are destroyed.
    /// </summary>
    public bool ToHero;
    public GameObject player;
    /// <summary>
    /// Lists the sides this crate connects on. Each entry indexes array_dir by its integer value,
    /// so the enum's order must match up, down, right, left.
    /// </summary>
    public ScrType.type_dir[] typedir;
    public LayerMask layerBox;
    Vector3[] array_dir = new Vector3[4] { Vector3.up, Vector3.down, Vector3.right, Vector3.left };
    private void OnPhotonInstantiate(PhotonMessageInfo info) {
        if (!photonView.isMine) {
            this.gameObject.layer = LayerMask.NameToLayer("box_kill");
        }
        object[] data = photonView.instantiationData;
        // Non-hero parts find their raft by the view ID that ins_box placed in data[0]; the hero
        // part is its own player.
        if (typebox != ScrType.type_box.hero) {
            int ownerViewID = (int)data[0];
            player = PhotonView.Find(ownerViewID) ? PhotonView.Find(ownerViewID).gameObject : null;

            if (player != null) {
                transform.SetParent(player.GetComponent<Player_Control>().box.transform, false);
                if (player.GetComponent<Player_Control>().ai) {
                    this.gameObject.layer = LayerMask.NameToLayer("box_kill");
                }
                if (typebox == ScrType.type_box.gun) {
                    GetComponent<Gun_Control>().enabled = true;
                }
            }
            else {
                // If the raft's view is not found yet, deBox tries again after five seconds.
                Invoke("deBox", 5f);
            }
        }
        else {
            player = this.gameObject;
        }
    }
    /// <summary>
    /// Second and last attempt to find the raft; if it is still missing, the owner removes the
    /// crate over the network.
    /// </summary>
    private void deBox() {
        object[] data = photonView.instantiationData;
        int ownerViewID = (int)data[0];
        player = PhotonView.Find(ownerViewID) ? PhotonView.Find(ownerViewID).gameObject : null;

        if (player != null) {
            transform.SetParent(player.GetComponent<Player_Control>().box.transform, false);
            if (player.GetComponent<Player_Control>().ai) {
                this.gameObject.layer = LayerMask.NameToLayer("box_kill");
            }
        }
        else {
            if (photonView.isMine) {
                PhotonNetwork.Destroy(this.gameObject);
            }
        }

    }
    // Use this for initialization
    void Start () {
        // Strips the suffix Unity adds to copies. ins_box renames its crates before Start runs, so
        // their cell names are unaffected.
        this.gameObject.name = gameObject.name.Replace("(Clone)", string.Empty).Trim();
        hpmax = hp;
        // Only the owner adds the crate's bonuses. OnDestroy removes them again on the owner when
        // player is set, so the add and the subtract must stay paired.
        if (photonView.isMine) {
            // A human's hero is linked from the start. Every other part, a bot's hero included,
            // adds its bonuses to the raft it found.
            if (typebox == ScrType.type_box.hero && !transform.GetComponent<Player_Control>().ai) {
                ToHero = true;
            } else {
                if (player != null) {
                    player.GetComponent<Player_Control>().player_Addspeed += addSpeed;
                    player.GetComponent<Player_Control>().player_Addrotate += addRotate;
                }
            }
            // The hero part runs the link check for its own raft.
            if (typebox == ScrType.type_box.hero) {
                StartCoroutine(CheckToHero());
            }
        }
    }
    /// <summary>
    /// Marks this crate as linked if neighbour is within one unit in any of its connecting
    /// directions, then spreads the link onward to neighbours not yet linked.
    /// </summary>
    public void GetBox(GameObject neighbour) {
        // With a zero direction, each raycast is a point query one unit away, along a connection
        // direction turned by this crate's rotation. A link needs both sides. Example: a hero at
        // (0,0) connecting right reaches a crate at (1,0), and that crate links only if its
        // typedir includes left.
        for (int ii = 0; ii < typedir.Length; ii++) {
            RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position + transform.TransformDirection(array_dir[(int)typedir[ii]]), Vector2.zero, layerBox);
            for (int a = 0; a < hits.Length; a++) {
                if (hits[a].collider != null && hits[a].collider.gameObject == neighbour) {
                    ToHero = true;
                }
            }
        }
        // ToHero is set before spreading, and only unlinked neighbours are called, so the
        // recursion ends even around loops of crates.
        if (ToHero) {
            for (int i = 0; i < typedir.Length; i++) {
                RaycastHit2D hit2D = Physics2D.Raycast(transform.position + transform.TransformDirection(array_dir[(int)typedir[i]]), Vector2.zero, 1, layerBox);
                if (hit2D.collider != null) {
                    if (!hit2D.collider.GetComponent<ScrBox>().ToHero) {
                        hit2D.collider.GetComponent<ScrBox>().GetBox(this.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only on the owner's hero part. Each pass clears all flags and waits 0.1 s, floods from
    /// each hero direction 0.1 s apart, then checks children 0.1 s apart before starting a fresh
    /// pass. Example: 4 directions and 10 crates make a pass of about 1.5 s.
    /// </summary>
    IEnumerator CheckToHero() {
        if (typebox == ScrType.type_box.hero) {
            for (int i = 0; i < transform.GetComponent<Player_Control>().box.childCount; i++) {
                transform.GetComponent<Player_Control>().box.transform.GetChild(i).GetComponent<ScrBox>().ToHero = false;
            }
            ToHero = true;
        }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < typedir.Length; i++) {
            RaycastHit2D hit2D = Physics2D.Raycast(transform.position + transform.TransformDirection(array_dir[(int)typedir[i]]), Vector2.zero, 1, layerBox);
            if (hit2D.collider != null) {
                hit2D.collider.GetComponent<ScrBox>().GetBox(this.gameObject);
            }
            yield return new WaitForSeconds(0.1f);
        }
        if (typebox == ScrType.type_box.hero) {
            for (int i = 0; i < transform.GetComponent<Player_Control>().box.transform.childCount; i++) {
                // Crates spawned by ins_box during a pass start with ToHero true, so they survive
                // until a later pass checks them.
                if (!transform.GetComponent<Player_Control>().box.transform.GetChild(i).GetComponent<ScrBox>().ToHero && !transform.GetComponent<Player_Control>().reBox) {
                    PhotonNetwork.Destroy(transform.GetComponent<Player_Control>().box.transform.GetChild(i).gameObject);
                    i--;
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
        StartCoroutine(CheckToHero());
    }

    /// <summary>
    /// Spawns one debris object, using this crate's sprite for plain crates and guns, flung at up
    /// to 7 units per second and removed after one second.
    /// </summary>
    void Effect() {
        for (int i = 0; i < 1; i++) {
            GameObject obj = Instantiate(Resources.Load("Eff_box"), transform.position, Quaternion.identity) as GameObject;
            if (typebox == ScrType.type_box.box || typebox == ScrType.type_box.gun) {
                obj.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
            }

            obj.GetComponent<Rigidbody2D>().velocity = Random.insideUnitCircle * 7f;

            Destroy(obj, 1f);
        }
    }
    /// <summary>
    /// Set during shutdown so that OnDestroy skips effects and bonus changes while all objects are
    /// torn down.
    /// </summary>
    void OnApplicationQuit() {
        quit = true;
    }
    void OnDestroy() {
        if (quit) {
            return;
        }
        // Debris shows only in room_game and only for parts attached to a raft.
        if (Application.loadedLevelName == "room_game") {
            if (player != null) {
                Effect();
            }
        }
        if (Application.loadedLevelName == "room_craft" && Scr_InventoryCraft.In != null) {
            Scr_InventoryCraft.In.point -= point;
        }
        // Reverses the bonus that Start added for non-hero parts, on the owner only.
        if (photonView.isMine && typebox != ScrType.type_box.hero && player != null) {
            player.GetComponent<Player_Control>().player_Addspeed -= addSpeed;
            player.GetComponent<Player_Control>().player_Addrotate -= addRotate;
        }
    }
    void Update () {

        if (Input.GetButtonDown("Fire2")) {


        }
    }
}
