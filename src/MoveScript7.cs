/*
 * Moves this object through the waypoint Transforms in path1 each frame while go_rope is set, hite
 * is clear and the BowScript and StoreAndRetrieve flags allow it. It steps wayId forward on
 * arrival and jumps back to path1[0] past the end. When shot is set, Update also flies pshit
 * toward to_shot and on arrival starts GoZombie, which calls ScoreUpdate.Instance.FinishGame after
 * 0.7 s if hite was false when it began. A trigger from an object named "Bee" sets hite, which
 * halts both movement and the pshit flight and drops the body under gravity. RepeatParrot restarts
 * movement from a random waypoint, and Awake stores the component in the static Instance, so the
 * last one awakened is the one reachable there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class MoveScript7 : MonoBehaviour
{
    public int wayId;
    public float speed;
    public string pathname;
    /// <summary>
    /// Arrival radius: once the measured distance to the current waypoint is at or below this,
    /// wayId moves on by one.
    /// </summary>
    float reachDis = 1f;
    public Animator ins, web; //zombie bite animator
    public Transform[] path1 = new Transform[80];
    public Transform outsc;
    public GameObject[] bombs;
    public float timeLeft, tot;
    public bool go_rope;
    public int w_fruit;
    public GameObject to_shot;
    public GameObject pshit,childObj;
    int j;
    /// <summary>
    /// itemf lets only the first filled slot found by the gap search become j, and comp together
    /// with en_bit gates the movement step. en_bit is set in Start and not cleared in this class,
    /// so the step runs on every frame that passes the outer checks.
    /// </summary>
    bool itemf, comp;
    public bool shot, hite;
    bool en_bit;
    GameObject fruit;
    float distance;
    public bool phit;
    public bool level7;
    public Animator eye,mouth;
    public static MoveScript7 mov_ins;
    public static MoveScript7 Instance { get { return mov_ins; } }

    // Use this for initialization
    private void Awake()
    {
        mov_ins = this;
    } 
       // Start is called before the first frame update
    void Start()
    {   
        StoreAndRetrieve.zom = true;
        en_bit = true;
        comp = true;
        hite = false;
        itemf = true;
    }

    // Update is called once per frame
    void Update()
    {
        // MoveTowards returns the exact target once it is within one step, so the equality test
        // below does fire. At 50 units per second a 10-unit flight takes 0.2 s.
        if(shot && hite == false)
        {
            pshit.GetComponent<Animator>().Play("parrotshit");
            pshit.transform.position = Vector3.MoveTowards(pshit.transform.position, to_shot.transform.position, Time.deltaTime * 50);
            if (pshit.transform.position == to_shot.transform.position)
            {
                StartCoroutine(GoZombie());
                Debug.Log("W_Fruit:" + w_fruit);
                shot = false;
            }
        }
        // Counts seconds on every frame, including frames where movement is gated off.
        timeLeft += Time.deltaTime;
        try
        {
            // If BowScript.Instance or an indexed waypoint is missing, the exception lands in the
            // catch below, which clears go_rope.
            if (go_rope && hite == false && BowScript.Instance.st_game && StoreAndRetrieve.stopani)
            {
                // When the current waypoint slot is empty, the first filled slot at or after wayId
                // becomes the target j. itemf is cleared until the enemy is on a filled slot again,
                // so this search runs once per gap.
                if (path1[wayId] == null)
                {
                    // Example: wayId 5 is empty and slots 7 and 9 are filled. The loop still runs
                    // to the end, but itemf is false after slot 7, so j stays 7.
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
                        // Each frame on an empty slot takes one step toward path1[j] and advances
                        // wayId by one. With wayId 5 and j 7, the index reaches 7 after two frames
                        // while the object is still travelling toward slot 7.
                        transform.position = Vector3.MoveTowards(transform.position, path1[j].position, Time.deltaTime * speed);
                        wayId += 1;
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[wayId].position, Time.deltaTime * speed);
                        itemf = true;
                        // Eye and mouth play their clips while wayId is 4.
                        if(wayId == 4)
                        {
                            eye.Play("eye4");
                            mouth.Play("mouth4");
                        }
                        
                    }
                    
                }
              
                // distance was measured before this frame's step, so arrival is judged on the
                // previous position.
                if (distance <= reachDis)
                {
                    wayId += 1;
                }
                // Needs path1[0] to be filled; a null there throws, and the catch stops movement.
                if (wayId >= path1.Length)
                {
                    wayId = 0;
                    transform.position = path1[0].position;
                }
           
             
            }
        }
        catch(System.Exception e) 
        {
            // go_rope stays false until RepeatParrot sets it again.
            Debug.Log(e);
            go_rope = false;
        }
    }
    //Zombie attack
     IEnumerator PlayBite()
    {
        // In Level10 and Level11 the web drops 0.6 s after the bite clip starts and the game
        // finishes 0.75 s later, 1.35 s in all. Other scenes finish after 1.5 s.
        ins.Play("zombie1bite");
        var sceneName = SceneManager.GetActiveScene().name;
        if (sceneName.Equals("Level10") || sceneName.Equals("Level11"))
        {
            yield return new WaitForSeconds(0.6f);
            web.Play("webdrop");
            yield return new WaitForSeconds(0.75f);
            ScoreUpdate.Instance.FinishGame();
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            ScoreUpdate.Instance.FinishGame();
        }

    }
    //Enter collision 
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name.Equals("Bee"))
        {
            shot = false;
            hite = true;
            ins.Play("zombie1die");
          
            // Hides the sprite on the parent of ins's object and makes the nearest Rigidbody2D at
            // or above ins dynamic with gravity scale 4.5, so the body falls.
            ins.gameObject.transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            ins.GetComponentInParent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            ins.GetComponentInParent<Rigidbody2D>().gravityScale = 4.5f;
            var sceneName = SceneManager.GetActiveScene().name;
            if (sceneName.Equals("Level10") || sceneName.Equals("Level11"))
            {
               
                web.gameObject.SetActive(false);
            }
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
        // hite is read only when the coroutine starts; once past this check, the 0.7 s wait always
        // ends in FinishGame.
        if (hite == false)
        {
            yield return new WaitForSeconds(.7f);
            ScoreUpdate.Instance.FinishGame();
        }      
    }
    public void RepeatParrot()
    {
        // Integer Random.Range excludes the upper bound, so wayId is 1 to 10. Those slots must be
        // filled, since path1[wayId] is read here outside any try.
        wayId = Random.Range(1, 11);
        w_fruit = wayId;
        pshit.transform.position = path1[wayId].transform.position;
        go_rope = true;
        hite = false;
    }
}
