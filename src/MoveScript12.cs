/*
 * Walks the object around path1 in a loop while go_rope and BowScript's st_game hold and hite is
 * unset, with no stopani check, crossing null slots as the other movers do. On running past the
 * end it snaps to path1[0] and pauses walking for 0.2 s. Eye clips follow the current waypoint.
 * Once shot, pshit flies to to_shot and shot is cleared on arrival, with no game ending here. A
 * Bee trigger sets hite, which halts both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveScript12 : MonoBehaviour
{

    #region Singleton
    public static MoveScript12 mov_ins;

    public static MoveScript12 Instance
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
    public Animator[] eye;
    public Animator[] eyert;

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
        // pshit moves at 50 units per second, and reaching to_shot exactly only clears shot.
        if (shot && !hite)
        {

            pshit.GetComponent<Animator>().Play("parrotshit");
            pshit.transform.position = Vector3.MoveTowards(pshit.transform.position, to_shot.transform.position, Time.deltaTime * 50f);
            if (pshit.transform.position == to_shot.transform.position)
            {
                Debug.Log("W_Fruit:" + w_fruit);
                shot = false;
            }

        }

        // Accumulates frame time every frame, whatever the flags are.
        timeLeft += Time.deltaTime;
        try
        {
            if (go_rope && !hite && BowScript.Instance.st_game)
            {
                // Null slots are gaps. j is found once per gap, as itemf is set back on a filled slot.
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
                    // In a gap, wayId moves one slot per frame while the object steers at
                    // path1[j].
                    if (path1[wayId] == null)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[j].position, Time.deltaTime * speed);
                        wayId += 1;
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[wayId].position, Time.deltaTime * speed);
                        itemf = true;
                        for(int i = 0; i < eye.Length; i++)
                        {
                            // On waypoints 0 to 2 each eye pair gets the eyeball clips; later
                            // waypoints request the close clips and then other eyeball clips on
                            // the same animators in one frame.
                            if(wayId >= 0 && wayId <= 2)
                            {
                                eye[i].Play("lefteyeball1");
                                eyert[i].Play("righteyeball");
                            }
                            else
                            {
                                eye[i].Play("eyeclose");
                                eyert[i].Play("eyecloseright");
                                eye[i].Play("lefteyeball");
                                eyert[i].Play("righteyeball1");
                            }
                        }
                    }

                }
                if (distance <= reachDis)
                {
                    wayId++;
                }
                // Passing the end resets wayId, puts the object on path1[0] at once, so that slot
                // must be filled, and starts the pause.
                if (wayId >= path1.Length)
                {
                    wayId = 0;
                    transform.position = path1[0].position;
                    StartCoroutine(PlayBite());

                }

            }
        }
        catch (System.Exception e)
        {
            // Any exception is logged and stops walking, but a pause already running in PlayBite
            // still sets go_rope back after its 0.2 s.
            Debug.Log(e);
            go_rope = false;
        }

    }

    /// <summary>
    /// Stops walking for 0.2 s, then sets go_rope true whatever it was before.
    /// </summary>
    IEnumerator PlayBite()
    {
        go_rope = false;
        yield return new WaitForSeconds(0.2f);
        go_rope = true;
    }

    /// <summary>
    /// Setting hite halts walking and the dropping in Update, and the parent Rigidbody2D found from
    /// ins falls with gravity 4.5.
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
    }
}
