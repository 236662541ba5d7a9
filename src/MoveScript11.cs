/*
 * Walks the object along path1 with the same gap handling as the other movers, spinning rot and
 * playing eye and mouth clips on set waypoints, and wraps at the end. In St2Level6, St2Level7 and
 * St2Level8 a timer restarts the eye3 clip on every stareye animator and then pauses for a second.
 * The parrot dropping, the GoZombie ending, the Bee hit and the RepeatParrot restart work as in
 * MoveScript10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveScript11 : MonoBehaviour
{

    #region Singleton
    public static MoveScript11 mov_ins;

    public static MoveScript11 Instance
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
    public GameObject rot;
    public Animator eye;
    public Animator mouth;
    string s;
    public Animator[] stareye;
    /// <summary>
    /// True while the blink timer may run; RopeApple clears it for its one-second pause.
    /// </summary>
    bool ene;
    public Animator orang;

    void Awake()
    {
        mov_ins = this;
    }

    private void Start()
    {
        s = (SceneManager.GetActiveScene().name);
        StoreAndRetrieve.zom = true;
        en_bit = true;
        comp = true;
        hite = false;
        itemf = true;

        ene = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Because && binds tighter than ||, stopani applies only to St2Level8, and the other two
        // scenes blink whatever its value.
        if ((ene && s.Equals("St2Level6")) || (ene && s.Equals("St2Level7")) || (ene && s.Equals("St2Level8") && (StoreAndRetrieve.stopani)))
        {
            tot += Time.deltaTime;
            // RopeApple zeroes tot and clears ene before its first yield, so it starts once per
            // 1.5 s of timer. Adding the 1 s pause, a blink comes about every 2.5 s.
            if (tot >= 1.5f)
            {
                StartCoroutine(RopeApple());

            }
        }

        if (shot && !hite)
        {

            pshit.GetComponent<Animator>().Play("parrotshit");
            pshit.transform.position = Vector3.MoveTowards(pshit.transform.position, to_shot.transform.position, Time.deltaTime * 50f);
            // MoveTowards lands exactly on to_shot once within one step, so this equality test
            // fires.
            if (pshit.transform.position == to_shot.transform.position)
            {
                StartCoroutine(GoZombie());
                Debug.Log("W_Fruit:" + w_fruit);
                shot = false;
            }

        }

        timeLeft += Time.deltaTime;
        try
        {
            if (go_rope && !hite && BowScript.Instance.st_game && StoreAndRetrieve.stopani)
            {
                // rot turns 2.25 degrees per frame, and only while walking.
                rot.transform.Rotate(0, 0, -2.25f);
                // Null slots are gaps. j holds the first filled slot after one, found once per gap
                // since itemf is set back on a filled slot.
                if (path1[wayId] == null)
                {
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
                    if (path1[wayId] == null)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[j].position, Time.deltaTime * speed);
                        wayId += 1;
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[wayId].position, Time.deltaTime * speed);
                        itemf = true;
                        // Each clip plays while on these segments.
                        if (wayId == 3 || wayId == 10 || wayId == 18 || wayId == 22) {
                            eye.Play("eyeclose");
                        }

                        if (wayId == 5 || wayId == 13)
                        {
                            mouth.Play("mouth");
                        }

                    }

                }
                if (distance <= reachDis)
                {
                    wayId++;
                }
                if (wayId >= path1.Length)
                {
                    wayId = 0;

                }

            }
        }
        catch (System.Exception e)
        {
            // Exceptions are only logged and go_rope stays set, so a failing step is retried every
            // frame.
            Debug.Log(e);
        }

    }

    /// <summary>
    /// Plays the bite clip, drops the kept fruit under gravity 3 after 0.5 s, and ends the game 1.2
    /// s later.
    /// </summary>
    IEnumerator PlayBite()
    {
        ins.Play("cockroachbite");
        yield return new WaitForSeconds(0.5f);
        fruit.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        fruit.GetComponent<Rigidbody2D>().gravityScale = 3;
        yield return new WaitForSeconds(1.2f);
        ScoreUpdate.Instance.FinishGame();
    }

    /// <summary>
    /// Setting hite halts walking and the dropping, and stops GoZombie from ending the game if it
    /// has not yet made its check.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name.Equals("Bee"))
        {
            Debug.Log("Other:" + other);
            shot = false;
            hite = true;
            ins.Play("cockroachwalk");
            ins.GetComponentInParent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            ins.GetComponentInParent<Rigidbody2D>().gravityScale = 4.5f;
        }

        if (!other.tag.Equals("Rope") && other.tag.Equals("Bullet"))
        {
            fruit = other.gameObject;
        }
    }

    public void ZombieFly()
    {
        ins.Play("zombiefly1");
        StartCoroutine(GoZombie());
    }

    IEnumerator GoZombie()
    {
        // Checked once, before the 0.7 s wait.
        if (!hite)
        {
            yield return new WaitForSeconds(0.7f);
            ScoreUpdate.Instance.FinishGame();
        }
    }

    /// <summary>
    /// Clears ene and tot, then restarts eye3 from its start on every stareye animator; after 1 s
    /// the timer may run again.
    /// </summary>
    IEnumerator RopeApple()
    {
        ene = false;
        tot = 0;
        for(int i = 0; i < stareye.Length; i++)
        {
            stareye[i].Play("eye3", -1, 0f);
        }
        
        yield return new WaitForSeconds(1f);
        ene = true;
        
    }

    public void RepeatParrot()
    {
        // Integer Random.Range excludes 11, so the start is waypoint 1 to 10, and those slots must
        // be filled.
        wayId = Random.Range(1, 11);
        w_fruit = wayId;
        pshit.transform.position = path1[wayId].transform.position;
        go_rope = true;
        hite = false;
    }
}
