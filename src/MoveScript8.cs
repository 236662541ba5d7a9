/*
 * Runs the same waypoint follower and pshit flight as MoveScript7 with different visuals. On gap
 * frames the object also takes the target waypoint's z rotation, and at set waypoints the eye
 * Animators and starbody play clips. Start resets wayId to 0, so any value set before play is
 * discarded. A Bee trigger sets hite and drops the body but hides no sprite, and a caught
 * exception is only logged, so go_rope stays set and the step is tried again next frame.
 * RepeatParrot restarts from a random waypoint 1 to 10 and re-enables movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveScript8 : MonoBehaviour
{
    public int wayId;
    public float speed;
    public string pathname;
    float reachDis = 1f;
    public Animator ins;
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
    public Animator[] eye;
    public Animator mouth,starbody;
    public static MoveScript8 mov_ins;
    public static MoveScript8 Instance { get { return mov_ins; } }

    // Use this for initialization
    private void Awake()
    {
        mov_ins = this;
    } 
       // Start is called before the first frame update
    void Start()
    {
        wayId = 0;
        StoreAndRetrieve.zom = true;
        en_bit = true;
        comp = true;
        hite = false;
        itemf = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (shot && hite == false)
        {
            // Flies at 50 units per second. MoveTowards lands exactly on the target, so the
            // equality check ends the flight and starts GoZombie once.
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
            // All four conditions must hold. A Bee trigger's hite keeps movement stopped until
            // RepeatParrot clears it.
            if (go_rope && hite == false && BowScript.Instance.st_game && StoreAndRetrieve.stopani)
            {
                if (path1[wayId] == null)
                {
                    // Picks the first filled slot at or after wayId as j. itemf stays false until
                    // a filled slot is reached, so later gap frames keep that j.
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
                        transform.position = Vector3.MoveTowards(transform.position, path1[j].position, Time.deltaTime * speed);
                        // Copies only the z angle of the target waypoint, so on gap frames the
                        // object faces the way that waypoint does. On filled slots the rotation is
                        // left as it is.
                        transform.rotation = Quaternion.Euler(0, 0, path1[j].transform.eulerAngles.z);
                        wayId += 1;
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[wayId].position, Time.deltaTime * speed);
                        itemf = true;
                        // From waypoint 21 on, every eye and the body play their clips.
                        if (wayId >= 21)
                        {
                            for (int i = 0; i < eye.Length; i++)
                            {
                                eye[i].Play("eye3");
                            }
                            starbody.Play("body");
                        }
                        // Runs on every frame spent heading for waypoint 10, so body1 is played
                        // again each frame; this case and the one above never both apply.
                        if (wayId == 10)
                        {
                            starbody.Play("body1");
                        }

                    }

                }


                // distance comes from before this frame's step.
                if (distance <= reachDis)
                {
                    wayId += 1;
                }
                // Wraps by teleporting to path1[0], which must be filled.
                if (wayId >= path1.Length)
                {
                    wayId = 0;
                    transform.position = path1[0].position;
                }


            }
        }
        catch (System.Exception e)
        {
            // Nothing is cleared here, so the same exception repeats each frame while its cause
            // remains.
            Debug.Log(e);
        }
    }

    //Enter collision 
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name.Equals("Bee"))
        {
            Debug.Log("Other:" + other);
            shot = false;
            hite = true;
            // The nearest Rigidbody2D at or above ins becomes dynamic with gravity scale 4.5;
            // unlike MoveScript7, the sprite stays visible.
            ins.Play("zombie1die");
            ins.GetComponentInParent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            ins.GetComponentInParent<Rigidbody2D>().gravityScale = 4.5f;
        }
        if (other.tag != "Rope" && other.tag.Equals("Bullet"))
        {
            fruit = other.gameObject;
        }
    }
    //Zombie fly
    public void ZombieFly()
    {
        ins.Play("zombiefly1");
        StartCoroutine(GoZombie());
    }
    IEnumerator GoZombie()
    {
        // hite is read once, before the 0.7 s wait.
        if (hite == false)
        {
            yield return new WaitForSeconds(.7f);
            ScoreUpdate.Instance.FinishGame();
        }
    }
    public void RepeatParrot()
    {
        // Integer Random.Range excludes 11, giving 1 to 10. w_fruit records the choice, and pshit
        // is placed on that waypoint.
        wayId = Random.Range(1, 11);
        w_fruit = wayId;
        pshit.transform.position = path1[wayId].transform.position;
        go_rope = true;
        hite = false;
    }
}
