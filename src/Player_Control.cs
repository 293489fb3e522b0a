/*
 * Drives one raft in a networked match: the local human's, a bot owned by this client, or a remote
 * copy. Start reads the Photon instantiation data to choose human or bot, then sets up repeating
 * timers for AFK checks, sensor pulses, score publishing and bot waypoints. Update steers the
 * owned raft forward toward the mouse, the mobile turn buttons or the bot waypoint, and clamps
 * every copy to the play area. Crates are grid children of box, spawned by AddBox through ins_box.
 * Collisions on them apply bullet damage, award kills by RPC and tear the raft down when its hero
 * part dies.
 */
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;
using UnityStandardAssets.CrossPlatformInput;

public class Player_Control : Photon.MonoBehaviour {
    public bool afk;
    /// <summary>
    /// afk_position and afk_angle hold the position and angel_move seen at the previous setafk
    /// call, so each check compares against a snapshot 30 seconds old.
    /// </summary>
    public Vector3 afk_position;
    public int afk_angle;
    /// <summary>
    /// Set in Start from the second instantiation value; true means the raft steers toward AI_move
    /// instead of reading input.
    /// </summary>
    public bool ai;
    public SensorToolkit.Sensor AIsensor;
    Vector3 AI_move;
    Transform AI_Target;


    public string player_name;
    [SerializeField]
    public float player_hp;
    [SerializeField]
    public float player_hpmax;
    [SerializeField]
    public float player_speed;
    [SerializeField]
    public float player_rotate;
    [SerializeField]
    public int player_score;
    [SerializeField]
    public int player_box;
    /// <summary>
    /// player_Addspeed and player_Addrotate are running totals of crate bonuses, raised in
    /// ScrBox.Start and lowered in ScrBox.OnDestroy; Update adds them to player_speed and
    /// player_rotate.
    /// </summary>
    [SerializeField]
    public float player_Addspeed;
    [SerializeField]
    public float player_Addrotate;
    public bool player_atk;
    [SerializeField]
    public int angel_move;

    /// <summary>
    /// Container whose children are this raft's crates; each child's local position is its grid
    /// cell, and its name is the cell key that ins_box looks up.
    /// </summary>
    public Transform box;
    Vector3 lastPosition;
    public GameObject player_kill;
    public Transform ui_canvas;
    public Text txt_name;
    public int ping;
    /// <summary>
    /// When true, the hero's CheckToHero pass keeps crates that have lost their link instead of
    /// destroying them.
    /// </summary>
    public bool reBox;
    /// <summary>
    /// Lifetime score read from PlayerPrefs in Start; ins_box uses it to decide how far into the
    /// jet and gun lists a new crate may draw.
    /// </summary>
    int raftscore;


    /// <summary>
    /// Runs every 30 seconds on every copy. On the master client, a raft whose position and
    /// angel_move both match the previous snapshot gets its owner disconnected; otherwise the
    /// snapshot is refreshed. Unity's Vector3 == treats positions within about 1e-5 of each other
    /// as equal.
    /// </summary>
    void setafk() {
        if (afk_position == transform.position && afk_angle == angel_move) {
            if (PhotonNetwork.isMasterClient) {
                PhotonNetwork.CloseConnection(photonView.owner);
            }
        } else {
            afk_position = transform.position;
            afk_angle = angel_move;
        }
    }
    /// <summary>
    /// Photon calls this while creating the object, before Start. Copies owned by another client,
    /// or any copy whose ai flag is already set, go on the box_kill layer.
    /// </summary>
    private void OnPhotonInstantiate(PhotonMessageInfo info) {
        if (!photonView.isMine || ai) {
            this.gameObject.layer = LayerMask.NameToLayer("box_kill");
        }
    }
    Camera cam;
    Rigidbody2D rb2d;
    [SerializeField]
    int max_box;
    /// <summary>
    /// Only the owner adds crates. Cells are searched in square rings around (0,0): ring i holds
    /// the cells whose larger coordinate magnitude is i, and offsets closer to the axes are tried
    /// first. Each ii tries all eight sign and swap combinations, and the first empty cell gets the
    /// crate. Example with an empty container: i=0 is skipped, then i=1, ii=0 tries (1,0) first, so
    /// the crate lands there.
    /// </summary>
    public void AddBox() {
        if (!photonView.isMine) { return; }
        if (box.childCount == max_box) { return; }
        // Up to 50 rings are tried, reaching cells 49 units out; if every one is taken, nothing is
        // added.
        for (int i = 0; i < 50; i++) {
            bool added = false;
            for (int ii = 0; ii < i + 1; ii++) {
                // The centre cell (0,0) is never offered to ins_box.
                if (ii == 0 && i == 0) {
                    continue;
                } else if (ins_box(i, ii)) {
                    added = true;
                    break;
                } else if (ins_box(i, -ii)) {
                    added = true;
                    break;
                } else if (ins_box(-i, ii)) {
                    added = true;
                    break;
                } else if (ins_box(-i, -ii)) {
                    added = true;
                    break;
                } else if (ins_box(ii, i)) {
                    added = true;
                    break;
                } else if (ins_box(ii, -i)) {
                    added = true;
                    break;
                } else if (ins_box(-ii, i)) {
                    added = true;
                    break;
                } else if (ins_box(-ii, -i)) {
                    added = true;
                    break;
                }
            }
            if (added) { break; }
        }
    }

    /// <summary>
    /// Returns false if a child named for this cell exists; otherwise it spawns a networked crate
    /// there and returns true. The name is the only occupancy record, so renaming crates would let
    /// a cell fill twice.
    /// </summary>
    public bool ins_box(int row, int col) {
        string cell_name = "box" + row.ToString() + "," + col.ToString();
        if (!box.Find(cell_name)) {
            // The raft's view ID travels as instantiation data, so ScrBox on every client can find
            // this raft and parent itself under box.
            object[] data = new object[1] { GetComponent<PhotonView>().viewID };
            string item = "box00";
            // j runs from 0 to 10: 0-6 picks a plain crate (7 in 11), 7-8 a jet (2 in 11), and
            // 9-10 a gun (2 in 11).
            int j = Random.RandomRange(0, 11);
            // Higher raftscore tiers draw from more of the jet and gun lists, reading from the
            // front, so list order in the game data decides what unlocks first. Example: raftscore
            // 3000 falls in the 2500 tier, where j=10 picks one of the first five guns.
            if (raftscore >= 8000) {
                Debug.Log("aaaaa8000");
                if (j < 7) {
                    item = Scr_GameData.In.itemBox[Random.RandomRange(0, Scr_GameData.In.itemBox.Count)].gameObject.name;
                } else if (j < 9) {
                    item = Scr_GameData.In.itemJet[Random.RandomRange(0, Scr_GameData.In.itemJet.Count)].gameObject.name;
                } else if (j < 11) {
                    item = Scr_GameData.In.itemGun[Random.RandomRange(0, Scr_GameData.In.itemGun.Count)].gameObject.name;
                }
            } else if (raftscore >= 5000) {
                Debug.Log("aaaaa5000");
                if (j < 7) {
                    item = Scr_GameData.In.itemBox[Random.RandomRange(0, Scr_GameData.In.itemBox.Count)].gameObject.name;
                } else if (j < 9) {
                    item = Scr_GameData.In.itemJet[Random.RandomRange(0, 3)].gameObject.name;
                } else if (j < 11) {
                    item = Scr_GameData.In.itemGun[Random.RandomRange(0, 5)].gameObject.name;
                }
            }
            else if (raftscore >= 2500) {
                Debug.Log("aaaaa2500");
                if (j < 7) {
                    item = Scr_GameData.In.itemBox[Random.RandomRange(0, Scr_GameData.In.itemBox.Count)].gameObject.name;
                } else if (j < 9) {
                    item = Scr_GameData.In.itemJet[Random.RandomRange(0, 2)].gameObject.name;
                } else if (j < 11) {
                    item = Scr_GameData.In.itemGun[Random.RandomRange(0, 5)].gameObject.name;
                }
            }
            else if (raftscore >= 500) {
                Debug.Log("aaaaa500");
                if (j < 7) {
                    item = Scr_GameData.In.itemBox[Random.RandomRange(0, Scr_GameData.In.itemBox.Count)].gameObject.name;
                } else if (j < 9) {
                    item = Scr_GameData.In.itemJet[Random.RandomRange(0, 2)].gameObject.name;
                } else if (j < 11) {
                    item = Scr_GameData.In.itemGun[Random.RandomRange(0, 4)].gameObject.name;
                }
            } else {
                Debug.Log("aaaaa0");
                if (j < 7) {
                    item = Scr_GameData.In.itemBox[Random.RandomRange(0, Scr_GameData.In.itemBox.Count)].gameObject.name;
                } else if (j < 9) {
                    item = Scr_GameData.In.itemJet[Random.RandomRange(0, 2)].gameObject.name;
                } else if (j < 11) {
                    item = Scr_GameData.In.itemGun[Random.RandomRange(0, 3)].gameObject.name;
                }
            }
            // PhotonNetwork.Instantiate finds the prefab by name, which is why item holds a prefab
            // name.
            GameObject box_ = PhotonNetwork.Instantiate(item, new Vector3(row, col, 0), Quaternion.identity, 0, data);
            // Passing false keeps the spawn coordinates as the local position, so (row,col)
            // becomes the crate's cell in the raft's frame wherever the raft has moved or turned.
            box_.transform.SetParent(box.transform, false);
            box_.GetComponent<ScrBox>().ToHero = true;
            box_.name = cell_name;
            return true;
        } else {
            return false;
        }
    }
    // Use this for initialization
    void Start() {
        // Written by save_dataphp; a missing key reads as 0, which gives the lowest crate tier.
        raftscore = PlayerPrefs.GetInt("raftscore");
        cam = Camera.main;
        rb2d = GetComponent<Rigidbody2D>();
        InvokeRepeating("setafk", 30, 30);
        // In room_craft with a label canvas, the instantiation data is not read, so ai keeps its
        // serialized value.
        if (Application.loadedLevelName == "room_craft" && ui_canvas != null) {
            ui_canvas.gameObject.active = false;
        } else {
            object[] data = this.photonView.instantiationData;
            // Data is read as [name, flag]. A flag of 0 means a human, labelled with the Photon
            // owner's nickname and given the one-second disrobot timer. Any other value makes a
            // bot named data[0], with a starting score from 0 to 99 and a turn rate of 40.
            if ((int)data[1] == 0) {
                ai = false;
                player_name = this.photonView.owner.NickName;
                txt_name.text = player_name;
                InvokeRepeating("disrobot", 1, 1);
            } else {
                ai = true;
                player_score = Random.Range(0, 100);
                player_rotate = 40;
                player_name = data[0].ToString();
                txt_name.text = player_name;
            }
        }
        // Runs on every copy, owned or remote, because target drives angel_move on each of them.
        InvokeRepeating("getSensor", 2, 3);
        if (photonView.isMine && ai) {
            InvokeRepeating("setScoreai", 3, 5);
        }
        // Only the local human's raft hooks up the HUD and the follow target, puts a "Make" object
        // under FollowTarget's object and publishes its score every five seconds. An owned bot
        // instead picks a new waypoint every ten seconds.
        if (photonView.isMine && !ai) {
            UI_Player.In.player = this;
            UI_Player.In.box_map.text = box.childCount.ToString() + "/" + max_box;
            FollowTarget.In.target = transform;
            GameObject obj = Instantiate(Resources.Load("Make"), Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.SetParent(FollowTarget.In.transform, false);
            InvokeRepeating("setScore", 3, 5);
        } else if (photonView.isMine && ai) {
            InvokeRepeating("getMove", 2, 10);
        }
    }
    public float dispSpeed;

    /// <summary>
    /// Hides the crates of rafts more than 40 units from the camera target. dispSpeed is the
    /// speed per second between calls that run one second apart.
    /// </summary>
    void disrobot() {
        if (Vector3.Distance(FollowTarget.In.transform.position, transform.position) > 40) {
            box.gameObject.active = false;
        } else {
            box.gameObject.active = true;
        }
        // lastPosition starts at zero, so the first reading is the distance from the world origin;
        // after that it is the distance moved in the previous second.
        dispSpeed = (transform.position - lastPosition).magnitude;
        lastPosition = transform.position;
    }
    /// <summary>
    /// Human scores go into the Photon player's properties. Bots have no Photon player, so
    /// setScoreai broadcasts their scores by RPC instead.
    /// </summary>
    void setScore() {
        ScoreExtensions.SetScore(PhotonNetwork.player, player_score);
        ping = PhotonNetwork.GetPing();
        UI_Player.In.txt_ping.text = "ping:" + ping;
        UI_Player.In.box_map.text = box.childCount.ToString() + "/" + max_box;
    }
    void setScoreai() {
        // Sent to all clients, this one included, so every copy shows the same bot score.
        photonView.RPC("aiscore", PhotonTargets.All, player_score);
    }
    [PunRPC]
    public void aiscore(int score) {
        player_score = score;
    }
    private void LateUpdate() {
        if (ui_canvas != null) {
            // Resetting the world rotation after the raft turns keeps the name label upright.
            ui_canvas.rotation = Quaternion.identity;

        }
    }
    float hand_angle;
    public Transform target;
    public bool Control_PC = true;
    void Update() {
        // target comes from getSensor. Atan2 gives the angle to it in degrees, from -180 to 180,
        // truncated to an int.
        if (target != null) {
            Vector3 diff = target.transform.position - transform.position;
            angel_move = (int)(Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);
            player_atk = true;
        } else {
            player_atk = false;
        }
        if (photonView.isMine && !ai) {
            if (Input.GetKeyDown(KeyCode.F)) {
            }
            if (!UI_Player.In.mobile) {
                Vector3 mousePos = Input.mousePosition;
                // The heading is measured in screen space from the raft's screen position to the
                // cursor.
                Vector3 playerPos = cam.WorldToScreenPoint(transform.position);
                mousePos.x = mousePos.x - playerPos.x;
                mousePos.y = mousePos.y - playerPos.y;
                hand_angle = Mathf.Atan2(mousePos.y, mousePos.x) * Mathf.Rad2Deg;

                // With t = (player_rotate + player_Addrotate) * deltaTime, each frame turns a
                // fraction of the remaining angle: a turn rate of 40 at 60 fps gives t of about
                // 0.67, and any t over 1 snaps to the target. The raft always advances along its
                // local right at the summed speed.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, 0, hand_angle)), (player_rotate + player_Addrotate) * Time.deltaTime);
                transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.right, Time.deltaTime * (player_speed + player_Addspeed));
            } else {
                if (UltimateButton.GetButton("left")) {
                    // The mobile left and right buttons turn the wanted heading at 180 degrees per
                    // second.
                    hand_angle += 180 * Time.deltaTime;
                }
                if (UltimateButton.GetButton("right")) {
                    hand_angle -= 180 * Time.deltaTime;
                }
                transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.right, Time.deltaTime * (player_speed + player_Addspeed));
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, 0, hand_angle)), (player_rotate + player_Addrotate) * Time.deltaTime);
            }
        } else if (photonView.isMine && ai) {
            transform.position = Vector3.MoveTowards(transform.position, transform.position + transform.right, Time.deltaTime * (player_speed + player_Addspeed));

            Vector3 diff = AI_move - transform.position;
            int angle = (int)(Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg);
            // The extra 0.05 makes bots turn 20 times more slowly than players at the same rate: a
            // rate of 40 gives 2 per second, about 0.033 per frame at 60 fps.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, 0, angle)), (player_rotate + player_Addrotate) * 0.05f * Time.deltaTime);
        }
        // Every copy, owned or remote, is clamped to -75 to 75 on both axes after moving.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -75, 75), Mathf.Clamp(transform.position.y, -75, 75), transform.position.z);
    }
    void getSensor() {
        // Pulse refreshes the sensor's detections before the nearest-object lookups below.
        AIsensor.Pulse();
        // A bot within 10 units of its waypoint picks a new one early instead of waiting for the
        // ten-second getMove timer.
        if (ai && Vector2.Distance(AI_move, transform.position) < 10) {
            getMove();
        }
        if (AIsensor.GetNearestByTag("Player") != null) {
            target = AIsensor.GetNearestByTag("Player").transform;
        } else {
            target = null;
        }
    }
    /// <summary>
    /// The nearest BoxI object becomes the waypoint. With none in range, a random point from -60 to
    /// 59 on each axis is used, which lies inside the ±75 clamp.
    /// </summary>
    void getMove() {
        if (AIsensor.GetNearestByTag("BoxI") != null) {
            AI_move = AIsensor.GetNearestByTag("BoxI").transform.position;
        } else {
            AI_move = new Vector3(Random.Range(-60, 60), Random.Range(-60, 60), 0);
        }
    }
    /// <summary>
    /// Sent to all clients, but only the owning copy counts the kill: 10 score for a bot, and for a
    /// human also 10 player_box and one exp point. When exp reaches pointmax / 5 (integer
    /// division), pointmax rises by one and exp resets. Example: pointmax 12 gives a threshold of
    /// 2, so the second kill raises it to 13. An unset pointmax reads 0, so every kill raises it.
    /// </summary>
    [PunRPC]
    void addkill() {
        if (photonView.isMine && !ai) {
            player_score += 10;
            player_box += 10;
            if (!PlayerPrefs.HasKey("exp")) {
                PlayerPrefs.SetInt("exp", 0);
            }
            int exp = PlayerPrefs.GetInt("exp");
            int max = PlayerPrefs.GetInt("pointmax");
            exp++;
            PlayerPrefs.SetInt("exp", exp);
            if (exp >= max / 5) {
                max++;
                PlayerPrefs.SetInt("pointmax", max);
                PlayerPrefs.SetInt("exp", 0);
            }
        } else if (photonView.isMine && ai) {
            player_score += 10;
        }
    }
    /// <summary>
    /// collision.collider is the other object, and otherCollider is the part of this raft that was
    /// hit. Bullet damage is applied on every copy, but only the owner destroys parts whose hp has
    /// reached zero.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.collider.transform.tag == "Amm") {
            // Bullets with no shooter, or fired by this raft, are ignored and stay alive.
            if (collision.collider.GetComponent<ScrAmm>().player_ref != null && collision.collider.GetComponent<ScrAmm>().player_ref != this.gameObject) {
                collision.otherCollider.GetComponent<ScrBox>().hp -= collision.collider.GetComponent<ScrAmm>().atk;
                if (collision.otherCollider.GetComponent<ScrBox>().typebox == ScrType.type_box.hero) {
                    if (collision.otherCollider.GetComponent<ScrBox>().player != null) {
                        // Records the latest shooter to hit the hero part.
                        player_kill = collision.collider.GetComponent<ScrAmm>().player_ref;
                    }
                }
                if (collision.otherCollider.GetComponent<ScrBox>().hp <= 0 && photonView.isMine) {
                    if (collision.otherCollider.GetComponent<ScrBox>().typebox == ScrType.type_box.hero) {
                        if (collision.otherCollider.GetComponent<ScrBox>().player != null) {
                            // The shooter's raft gets the kill on every client through the addkill
                            // RPC.
                            collision.collider.GetComponent<ScrAmm>().player_ref.GetPhotonView().RPC("addkill", PhotonTargets.All);
                        }
                        // Losing the hero shows the end screen after two seconds for a human, then
                        // removes every crate over the network, followed by the hero object.
                        if (!ai) { UI_Player.In.Invoke("getEnd", 2f); }
                        for (int i = 0; i < box.childCount; i++) {
                            PhotonNetwork.Destroy(box.GetChild(i).gameObject);
                        }

                        PhotonNetwork.Destroy(collision.otherCollider.gameObject);

                    } else {
                        PhotonNetwork.Destroy(collision.otherCollider.gameObject);
                    }


                }
                // Every copy destroys the bullet locally, which makes ScrAmm.OnDestroy play its
                // hit effect.
                Destroy(collision.collider.gameObject);
            }
        } else if (collision.collider.transform.tag == "Hole") {
            // Holes remove ordinary crates on the owner only; the hero part is never removed this
            // way.
            if (photonView.isMine && collision.otherCollider.GetComponent<ScrBox>().typebox != ScrType.type_box.hero) {
                PhotonNetwork.Destroy(collision.otherCollider.gameObject);
            }


        }

    }

}
