/*
 * Walks the object along path1 with the same gap handling as MoveScript, copying a gap target's z
 * rotation, closing the eyes on the way to waypoint 3, and wrapping at the end. Separately, once
 * shot is set, pshit flies toward to_shot, and on arrival GoZombie ends the game after 0.7 s
 * unless the object was hit. A Bee trigger sets hite, which halts walking, the dropping and that
 * ending. RepeatParrot restarts walking from a random waypoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveScript10 : MonoBehaviour
{

    #region Singleton
    public static MoveScript10 mov_ins;

    public static MoveScript10 Instance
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
    float reachDis = 1.0f;
    int j;
    bool itemf;
    bool comp;
    public bool shot;
    bool en_bit;
    public bool hite;
    public Transform[] path1 = new Transform[80];
    GameObject fruit;
    float distance;
    public bool phit;
    public bool level7;
    bool level8;
    public Animator eye;
    public Animator eyert;

    void Awake()
    {
        mov_ins = this;
    }

    // Use this for initialization
    void Start()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        StoreAndRetrieve.zom = true;
        en_bit = true;
        comp = true;
        hite = false;
        itemf = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame pshit plays its clip and moves toward to_shot at 50 units per second;
        // MoveTowards lands exactly on the target once it is within one step, so the equality test
        // fires.
        if (shot && !hite)
        {

            pshit.GetComponent<Animator>().Play("parrotshit");
            pshit.transform.position = Vector3.MoveTowards(pshit.transform.position, to_shot.transform.position, Time.deltaTime * 50f);
            if (pshit.transform.position == to_shot.transform.position)
            {
                StartCoroutine(GoZombie());
                Debug.Log("W_Fruit:" + w_fruit);
                shot = false;
            }

        }

        // Accumulates frame time every frame, whatever the flags are.
        timeLeft += Time.deltaTime;
        try
        {
            if (go_rope && !hite && BowScript.Instance.st_game && StoreAndRetrieve.stopani)
            {
                // Null slots are gaps. j is the first filled slot after one, found once per gap, as
                // itemf is set back on a filled slot.
                if (path1[wayId] == null)
                {
                    // Only the first filled slot at or after wayId becomes j.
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

                if (en_bit || comp)
                {
                    // In a gap, wayId moves one slot per frame while the object steers at path1[j]
                    // and takes only its z rotation.
                    if (path1[wayId] == null)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[j].position, Time.deltaTime * speed);
                        transform.rotation = Quaternion.Euler(0f, 0f, path1[j].transform.eulerAngles.z);
                        wayId += 1;
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[wayId].position, Time.deltaTime * speed);
                        itemf = true;
                        
                        // Plays the eye-close clips while heading to waypoint 3.
                        if (wayId == 3) {
                            eye.Play("eyeclose");
                            eyert.Play("eyecloseright");
                        }
                    }

                }
                if (distance <= reachDis)
                {
                    wayId++;
                    if (level8)
                    {
                        go_rope = false;
                        StartCoroutine(PlayBite());
                    }
                }
                // Running past the last slot wraps to the start.
                if (wayId >= path1.Length)
                {
                    wayId = 0;

                }

            }
        }
        catch (System.Exception e)
        {
            // Any exception is logged and stops walking until go_rope is set again, as
            // RepeatParrot does.
            Debug.Log(e);
            go_rope = false;
        }

    }

    /// <summary>
    /// Plays the bite clip, drops the kept fruit under gravity 3 after 0.5 s, and ends the game 1.2
    /// s after that.
    /// </summary>
    IEnumerator PlayBite()
    {
        ins.Play("zombie3bite");
        yield return new WaitForSeconds(0.5f);
        fruit.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        fruit.GetComponent<Rigidbody2D>().gravityScale = 3;
        yield return new WaitForSeconds(1.2f);
        ScoreUpdate.Instance.FinishGame();
    }

    /// <summary>
    /// Setting hite halts walking and the dropping in Update, and stops a later GoZombie from
    /// ending the game.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name.Equals("Bee"))
        {
            Debug.Log("Other:" + other);
            shot = false;
            hite = true;
            ins.Play("zombie3walk");
            ins.GetComponentInParent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            ins.GetComponentInParent<Rigidbody2D>().gravityScale = 4.5f;
        }

        // Bullet-tagged colliders are kept as fruit for PlayBite.
        if (!other.tag.Equals("Rope") && other.tag.Equals("Bullet"))
        {
            fruit = other.gameObject;
        }
    }

    /// <summary>
    /// Plays the fly clip, then ends the game after 0.7 s unless hite is set at call time.
    /// </summary>
    public void ZombieFly()
    {
        ins.Play("zombiefly1");
        StartCoroutine(GoZombie());
    }

    IEnumerator GoZombie()
    {
        // hite is checked only before the wait, so a hit during the 0.7 s still lets FinishGame
        // run.
        if (!hite)
        {
            yield return new WaitForSeconds(0.7f);
            ScoreUpdate.Instance.FinishGame();
        }
    }

    public void RepeatParrot()
    {
        // Random.Range with ints excludes the upper bound, so the start is waypoint 1 to 10. pshit
        // is placed there, so those slots must be filled.
        wayId = Random.Range(1, 11);
        w_fruit = wayId;
        pshit.transform.position = path1[wayId].transform.position;
        go_rope = true;
        hite = false;
    }
}
