/*
 * Follows waypoints like MoveScript7 but is gated only by go_rope and hite, and it ends
 * differently. Reaching the end of path1 with phit set starts PlayBite instead of wrapping.
 * PlayBite plays the bite clip, drops the stored fruit under gravity and finishes the game 1.7 s
 * after it starts. Each frame, before movement runs, the eye Animators are switched by the
 * object's x position. Bullet-tagged triggers are stored as fruit for PlayBite, and a Bee trigger
 * sets hite, stopping movement and dropping the body, while the pshit flight, GoZombie, ZombieFly
 * and RepeatParrot keep the same rules as in MoveScript7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class MoveScript9 : MonoBehaviour
{
    public int wayId;
    public float speed;
    public string pathname;
    float reachDis = 1f;
    public Animator ins; //zombie bite animator
    public Transform[] path1 = new Transform[80];
    public Transform outsc;
    public GameObject[] bombs;
    public float timeLeft, tot;
    public bool go_rope;
    public int w_fruit;
    public GameObject to_shot;
    public GameObject pshit, childObj;
    int j;
    bool itemf, comp;
    public bool shot, hite;
    bool en_bit;
    GameObject fruit;
    float distance;
    public bool phit;
    public bool level7;
    /// <summary>
    /// While true, each waypoint arrival clears go_rope and starts PlayBite, so the object stops at
    /// the first waypoint it reaches.
    /// </summary>
    bool level8 = false;
    public Animator[] eye;
    public static MoveScript9 mov_ins;
    public static MoveScript9 Instance { get { return mov_ins; } }

    // Use this for initialization
    private void Awake()
    {
        mov_ins = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        var sceneName = SceneManager.GetActiveScene().name;
        StoreAndRetrieve.zom = true;
        en_bit = true;
        comp = true;
        hite = false;
        itemf = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Past x = 5 the eyes play eye3. Bullet-tagged instances also do so left of x = -4.
        if(transform.position.x >= 5)
        {
            for (int i = 0; i < eye.Length; i++)
            {
                eye[i].Play("eye3");
            }
        }
        if (transform.tag.Equals("Bullet"))
        {
            if (transform.position.x <= -4)
            {
                for (int i = 0; i < eye.Length; i++)
                {
                    eye[i].Play("eye3");
                }
            }
        }
        if (shot && hite == false)
        {
            // Flies pshit at 50 units per second. MoveTowards lands exactly on to_shot, so
            // GoZombie starts once and shot is cleared.
            pshit.transform.position = Vector3.MoveTowards(pshit.transform.position, to_shot.transform.position, Time.deltaTime * 50);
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
            // There is no BowScript or StoreAndRetrieve check here, so movement runs as soon as
            // go_rope is set.
            if (go_rope  && hite == false)
            {
                if (path1[wayId] == null)
                {
                    // Example: wayId 3 and slots 4 and 5 are empty and slot 6 is filled, so j
                    // becomes 6 and itemf blocks later matches.
                    for (int y = wayId; y < path1.Length; y++)
                    {
                        if (path1[y] != null && itemf == true)
                        {
                            itemf = false;
                            j = y;
                            distance = Vector3.Distance(path1[j].position, transform.position);
                            comp = true;
                        }
                    }

                }
                else
                {
                    distance = Vector3.Distance(path1[wayId].position, transform.position);
                }

                if (en_bit || comp)
                {
                    if (path1[wayId] == null)
                    {
                        // wayId walks one slot per frame across the gap while the object heads for
                        // path1[j].
                        transform.position = Vector3.MoveTowards(transform.position, path1[j].position, Time.deltaTime * speed);
                        wayId += 1;
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[wayId].position, Time.deltaTime * speed);
                        itemf = true;
                    }

                }


                // distance was measured before this frame's step.
                if (distance <= reachDis)
                {
                    wayId += 1;

                    if (level8)
                    {
                        go_rope = false;
                        StartCoroutine(PlayBite());
                    }
                }
                if (wayId >= path1.Length)
                {
                    // With phit set, PlayBite starts and wayId is left past the end. From the next
                    // frame, path1[wayId] throws before this check, so the catch logs it and
                    // PlayBite is not started again.
                    if (phit)
                    {
                        StartCoroutine(PlayBite());
                       
                    }
                    else
                    {
                        wayId = 0;
                        transform.position = path1[0].position;
                    }
                }


            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
    }
    //Zombie attack
    IEnumerator PlayBite()
    {
        // Timeline: the bite clip starts at 0 s, fruit becomes dynamic with gravity scale 3 at 0.5
        // s, and FinishGame runs at 1.7 s. fruit must have been set by a Bullet-tagged trigger
        // before the 0.5 s mark.
        ins.Play("zombie2bite");
        yield return new WaitForSeconds(0.5f);
        fruit.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        fruit.GetComponent<Rigidbody2D>().gravityScale = 3;
        yield return new WaitForSeconds(1.2f);
        ScoreUpdate.Instance.FinishGame();
        
        
    }
    //Enter collision 
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Logs every trigger, whatever its name or tag.
        Debug.Log("Other:" + other);

        if (other.name.Equals("Bee"))
        {
            Debug.Log("Other:" + other);
            shot = false;
            hite = true;
            // The nearest Rigidbody2D at or above ins becomes dynamic with gravity scale 4.5, so
            // the body falls.
            ins.Play("zombiedie");
            ins.GetComponentInParent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            ins.GetComponentInParent<Rigidbody2D>().gravityScale = 4.5f;
        }
        // The latest Bullet-tagged trigger replaces any earlier one; this is the object PlayBite
        // drops.
        if (other.tag != "Rope" && other.tag.Equals("Bullet"))
        {
            fruit = other.gameObject;
        }
    }
    //Zoombie Coll
    private void OnCollisionEnter2D(Collision2D other)
    {
        Debug.Log("Other:" + other);
    }
    //Zombie fly
    public void ZombieFly()
    {
        ins.Play("zombiefly1");
        StartCoroutine(GoZombie());
    }
    IEnumerator GoZombie()
    {
        if (hite == false)
        {
            yield return new WaitForSeconds(.7f);
            ScoreUpdate.Instance.FinishGame();
        }
    }
    public void RepeatParrot()
    {
        // Integer Random.Range excludes 11, giving waypoints 1 to 10, and those slots must be
        // filled.
        wayId = Random.Range(1, 11);
        w_fruit = wayId;
        pshit.transform.position = path1[wayId].transform.position;
        go_rope = true;
        hite = false;
    }

}
