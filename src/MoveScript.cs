/*
 * Walks its object along the path1 waypoints each frame while go_rope, BowScript's st_game and
 * StoreAndRetrieve.stopani all hold. It picks eye, eyelid and eyeball clips from the active scene
 * name and the current waypoint. Null slots in path1 are crossed by steering toward the next
 * filled slot. At the end of the path it either wraps to the start or, with phit, plays a bite and
 * ends the game through ScoreUpdate. A Bee trigger plays a death clip and lets the parent body
 * fall, and Bullet-tagged triggers are kept for the bite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveScript : MonoBehaviour
{

    #region Singleton
    /// <summary>
    /// Assigned in Awake, so with several instances the last one to wake is the one Instance
    /// returns.
    /// </summary>
    public static MoveScript mov_ins;

    public static MoveScript Instance
    {
        get
        {
            return mov_ins;
        }
    }
    #endregion

    public int wayId;
    public float speed;
    public string pathname;
    public Animator ins;
    public Transform outsc;
    public GameObject[] bombs;
    public float timeLeft;
    public float tot;
    public bool go_rope;
    public int w_fruit;
    public GameObject to_shot;
    public GameObject pshit;
    public GameObject childObj;
    /// <summary>
    /// A waypoint counts as reached once the object is this close, in world units, and wayId then
    /// advances.
    /// </summary>
    float reachDis = 1.0f;
    /// <summary>
    /// Filled slot the object steers toward while wayId sits on a null slot.
    /// </summary>
    int j;
    /// <summary>
    /// True when the next null slot should search for j again; a search clears it and any filled
    /// slot sets it.
    /// </summary>
    bool itemf;
    bool comp;
    public bool shot;
    bool en_bit;
    public bool hite;
    /// <summary>
    /// Waypoints in order, with null entries as gaps; the array length, which the inspector can
    /// change from 80, is where the path ends.
    /// </summary>
    public Transform[] path1 = new Transform[80];
    GameObject fruit;
    float distance;
    public bool phit;
    public bool level7;
    bool level8;
    float _angle;
    public GameObject rot;
    public Animator eyeLid;
    public Animator eyeBall;
    string s;
    public Animator[] eye;
    public Animator[] eyert;

    void Awake()
    {
        mov_ins = this;
    }

    // Use this for initialization
    void Start()
    {
        StoreAndRetrieve.zom = true;
        en_bit = true;
        comp = true;
        itemf = true;

        // Scene name read once; every per-level animation choice below compares against it.
        s = (SceneManager.GetActiveScene().name);

        if (s.Equals("Level12"))
        {
            StartCoroutine(PlayPinkEye());
        }
    }

    // Update is called once per frame
    void Update()
    {
        TimeSpan currentTimeOfDay = DateTime.Now.TimeOfDay;

        // While shot and running, rot turns a fixed 2.25 degrees clockwise each frame, so its
        // speed follows the frame rate.
        if (BowScript.Instance.st_game && shot && StoreAndRetrieve.stopani)
        {
            rot.transform.Rotate(0, 0, -2.25f);
            if (s == "Level5" || s == "Level7" || s == "Level11" || s == "Level1") {
                eyeLid.Play("eyelid 0");
            }
        }
        else if(StoreAndRetrieve.stopani)
        {
            // Reached with stopani on but the game stopped or shot unset, which halts walking.
            go_rope = false;
        }

        // Any exception thrown while stepping is logged and clears go_rope, so walking stops until
        // go_rope is set again.
        try
        {
            if (go_rope && !hite && BowScript.Instance.st_game && StoreAndRetrieve.stopani)
            {
                // Null slots are gaps. j holds the first filled slot at or after wayId, found
                // once per gap, since itemf is set back to true on a filled slot.
                if (path1[wayId] == null)
                {
                    // The loop runs to the end but keeps only the first filled slot, because
                    // finding it clears itemf. For example, wayId 3 with slots 3 and 4 null and
                    // slot 5 filled sets j to 5.
                    for (int i = wayId; i < path1.Length; i++)
                    {
                        if (path1[i] != null && itemf)
                        {
                            itemf = false;
                            j = i;
                            distance = Vector3.Distance(path1[j].position, transform.position);
                            comp = true;
                        }
                    }
                }
                else
                    distance = Vector3.Distance(path1[wayId].position, transform.position);

                // en_bit is set true in Start and not cleared here, so this step runs every frame.
                if (en_bit || comp)
                {
                    // In a gap the object steps toward path1[j] while wayId moves one slot per
                    // frame, so wayId lands on j after one frame per null slot.
                    if (path1[wayId] == null)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[j].position, Time.deltaTime * speed);
                        wayId += 1;
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[wayId].position, Time.deltaTime * speed);
                        itemf = true;

                        // Each frame spent heading to waypoint 0 in Level12 starts another delayed
                        // eye coroutine.
                        if (wayId == 0 && s.Equals("Level12"))
                        {
                            StartCoroutine(PlayPinkEye());
                        }

                        if (s.Equals("Level4") || s.Equals("Level1")) {
                            // From waypoint 4 to 15 the eyeball looks down, and elsewhere up.
                            if (wayId >= 4 && wayId <= 15)
                            {
                                // The eyelid clip plays while heading to waypoint 4 or 15.
                                if (wayId == 4 || wayId == 15)
                                {
                                    eyeLid.Play("eyelid");
                                }
                                eyeBall.Play("eyeballdown");
                                eyeLid.StopPlayback();
                            }
                            else
                            {
                                eyeBall.Play("eyeballup");
                            }

                        }

                        if (s.Equals("Level7") || s.Equals("Level1")) {
                            // eyert is indexed with eye's count, so it needs at least as many
                            // entries.
                            for(int i = 0; i < eye.Length; i++) {
                                if (wayId >= 0 && wayId <= 15)
                                {
                                    if (wayId == 15)
                                    {
                                        eye[i].Play("eyeclose");
                                        eyert[i].Play("eyecloseright");
                                    }
                                    else
                                    {
                                        Debug.Log(transform.name);
                                        // Clips are chosen by exact object name; any other name
                                        // leaves the eyes as they are for waypoints 0 to 14.
                                        if (transform.name.Equals("EnemyObj")) {
                                            eye[i].Play("eyballcent1");
                                            eyert[i].Play("rightcent");
                                        }
                                        if (transform.name.Equals("EnemyObj (2)"))
                                        {
                                            eye[i].Play("eyballcent");
                                            eyert[i].Play("rightcent1");
                                        }
                                    }

                                }

                            }
                        }

                    }

                }




                // Uses the distance measured before this frame's step, so the advance comes one
                // frame after the object arrives.
                if (distance <= reachDis)
                {
                    wayId++;
                    if (level8)
                    {
                        go_rope = false;
                        StartCoroutine(PlayBite());
                    }
                }
                // With phit, wayId stays past the end, so the next frame's path1[wayId] throws and
                // the catch clears go_rope, stopping the walk while the bite plays. Without phit
                // the path loops.
                if (wayId >= path1.Length)
                {
                    if (phit)
                    {
                        StartCoroutine(PlayBite());
                    }
                    else
                    {
                        wayId = 0;
                    }

                }

            }
        }
        catch (Exception e)
        {
            Debug.Log(e);
            go_rope = false;
        }

    }

    /// <summary>
    /// Plays the bite clip and ends the game through ScoreUpdate. In the level8 branch the kept
    /// fruit turns dynamic with gravity 3 after 0.5 s and the end follows 1.2 s later; otherwise
    /// the end comes after 1.5 s.
    /// </summary>
    IEnumerator PlayBite()
    {
        if (level8)
        {
            ins.Play("zombie1bite");
            yield return new WaitForSeconds(0.5f);
            fruit.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            fruit.GetComponent<Rigidbody2D>().gravityScale = 3;
            yield return new WaitForSeconds(1.2f);
            ScoreUpdate.Instance.FinishGame();
        }
        else
        {
            ins.Play("zombie1bite");
            yield return new WaitForSeconds(1.5f);
            ScoreUpdate.Instance.FinishGame();
        }
    }


    /// <summary>
    /// A Bee plays the death clip and gives the Rigidbody2D found from ins up its parents to
    /// physics with gravity 4.5, so the body falls.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name.Equals("Bee"))
        {
            Debug.Log("Other:" + other);
            shot = false;
            ins.Play("zombie1die");
            ins.GetComponentInParent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            ins.GetComponentInParent<Rigidbody2D>().gravityScale = 4.5f;
        }

        // Only Bullet-tagged colliders are kept as fruit, for the level8 bite to drop.
        if (!other.tag.Equals("Rope") && other.tag.Equals("Bullet"))
        {
            fruit = other.gameObject;
        }
    }

    /// <summary>
    /// If stopani holds when started, waits 0.5 s and then sets each eye pair from wayId at that
    /// moment: 0 closes both, 5 to 14 turns the right eyeball, and any other value turns the left.
    /// </summary>
    IEnumerator PlayPinkEye()
    {
        if (StoreAndRetrieve.stopani)
        {
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < eye.Length; i++)
            {

                if (wayId == 0)
                {
                    eye[i].Play("eyeclose");
                    eyert[i].Play("eyecloseright");
                }
                else
                if (wayId >= 5 && wayId <= 14)
                {
                    eyert[i].Play("righteyeball");
                }
                else
                {
                    eye[i].Play("lefteyeball");
                }
            }
        }
    }
}
