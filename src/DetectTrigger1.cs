/*
 * Handles 2D trigger hits in a fruit-shooting scene. When a leaf or bullet enters, it freezes the
 * projectile, files the hit fruit's parent into a shared StoreAndRetrieve row list chosen by its
 * exact name, plays that fruit's animator and starts FruitSplash. FruitSplash destroys the
 * collected fruit and scores the rope stage held in StoreAndRetrieve.w_rope. Once a row's list
 * reaches its threshold, it destroys that rope group, moves to the next stage, and at several
 * stages calls ScoreUpdate.Instance.FinishGame. Cage, bomb and zombie hits have their own
 * branches: a cage frees a parrot that Update flies off before the cage is destroyed, a bomb needs
 * two hits to blast, and zombie hits count h_zombie down until the web breaks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetectTrigger1 : MonoBehaviour
{
    /// <summary>
    /// Each rowNfruits array is indexed by a fixed position per fruit name in OnTriggerEnter2D.
    /// Rows 0 and 1 use indices 0–13 and rows 2 and 3 use 0–11, so the inspector arrays must be at
    /// least that long and kept in that order.
    /// </summary>
    public Animator[] row0fruits, row1fruits, row2fruits, row3fruits, row4fruits, row5fruits, ropes;
    public GameObject[] ropegroup;
    /// <summary>
    /// count starts at -1 and rises once per leaf or bullet hit, and i rises once per cleared rope
    /// stage. rope0count (14) and rope1count (12) are the list sizes that clear a stage: 14 for
    /// rows 0 and 1, and 12 for rows 2 to 5.
    /// </summary>
    int i, count, rope0count, rope1count;

    public bool gameover, revmonk;
    /// <summary>
    /// Bomb hit counter shared by every bomb: 0 means the next bomb hit launches it, and 1 means
    /// the next one blasts it.
    /// </summary>
    int s = 0;
    /// <summary>
    /// Set by the blasting bomb hit; every later FruitSplash run then plays the broken animation
    /// and calls FinishGame before its rope checks.
    /// </summary>
    bool broke;
    public GameObject sigleshot, ss, parrot, cage_cover, cage_top, stand;
    /// <summary>
    /// True from a cage hit until the parrot climbs to y 40; Update moves the parrot only while it
    /// is set.
    /// </summary>
    public bool bothit;
    public GameObject t_obj;
    public Animator smoke,web;
    public GameObject stopcol;
    /// <summary>
    /// Zombie hits left before the web breaks. Only the hit that brings it to exactly 0 plays
    /// webbreak1 and hides stopcol.
    /// </summary>
    public int h_zombie;
    [SerializeField]
    private int cageCount;
    /// <summary>
    /// Parent object of the most recently hit cage, destroyed by Update when its parrot flies off.
    /// A second cage hit before then replaces it.
    /// </summary>
    GameObject del;
    public static DetectTrigger1 det_ins;

    /// <summary>
    /// Returns whichever component ran Awake last, and null before any has.
    /// </summary>
    public static DetectTrigger1 Instance
    {
        get
        {
            return det_ins;
        }
    }
    void Awake()
    {
        det_ins = this;
    }
    void Start()
    {
        // Resets the per-scene counters. The shared StoreAndRetrieve state is reset only by the
        // check below.
        gameover = false;
        revmonk = false;
        i = 0;
        count = -1;
        s = 0;
        rope0count = 14;
        rope1count = 12;
        broke = false;
        ss.SetActive(true);
        // A w_rope above 5 means every stage up to row 5 was cleared, and with nxt set the scene
        // starts again at stage 0. Example: after row 5 clears, w_rope is 6 and nxt is true, so it
        // becomes 0; a w_rope of 4 would be kept.
        if ((StoreAndRetrieve.w_rope) > 5 && StoreAndRetrieve.nxt)
        {
            StoreAndRetrieve.w_rope = 0;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Flies the freed parrot toward t_obj at 30 units per second, replaying the fly animation
        // and holding an upright rotation each frame.
        if (bothit)
        {
            parrot.GetComponentInChildren<Animator>().Play("parrotfly");
            parrot.transform.position = Vector3.MoveTowards(parrot.transform.position, t_obj.transform.position, Time.deltaTime * 30f);
            parrot.transform.rotation = Quaternion.Euler(0, 0, 0);
            // When the parrot reaches y 40, the cage's parent is destroyed and bothit cleared, so
            // this block runs once per cage. The game finishes here only when no cage is left.
            if (parrot.transform.position.y >= 40f && bothit)
            {
                Destroy(del);
                bothit = false;
                if (cageCount == 0)
                {
                    ScoreUpdate.Instance.FinishGame();
                }
            }
        }

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Leaves count only while TimerControl.Instance.power is off, and bullets always count.
        // The projectile is stopped and made static so it stays where it hit.
        if ((other.tag.Equals("Leaf") && !TimerControl.Instance.power) || other.tag.Equals("Bullet"))
        {
            other.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            other.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            count = count + 1;
            StoreAndRetrieve.hited = false;
            Rigidbody2D rb_fruit = other.GetComponent<Rigidbody2D>();
            #region FruitSwitchRow

            #region fruits0
            // Fruit is matched only while StoreAndRetrieve.sec is set; otherwise the projectile is
            // still frozen and counted, but nothing is collected or splashed. Each branch adds the
            // fruit's parent rather than the collider, so FruitSplash destroys the whole fruit
            // object.
            if (StoreAndRetrieve.sec)
            {
                // Names must match exactly, case and spaces included. Each name pairs with one
                // animator index and a state of the same name: the plain names take indices 0–6
                // and the names ending in 1 take 7–13.
                if (other.name.Equals("apple"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[0].Play("apple"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("banana"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[1].Play("banana"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("cantaloupe"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[2].Play("cantaloupe"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("dewberry"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[3].Play("dewberry"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("eggfruit"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[4].Play("eggfruit"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("fig"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[5].Play("fig"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("guva"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[6].Play("guva"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("apple1"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[7].Play("apple1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("banana1"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[8].Play("banana1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("cantaloupe1"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[9].Play("cantaloupe1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("dewberry1"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[10].Play("dewberry1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("eggfruit1"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[11].Play("eggfruit1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("fig1"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[12].Play("fig1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("guva1"))
                {
                    StoreAndRetrieve.ins_fruit_row0.Add(other.gameObject.transform.parent.gameObject);
                    row0fruits[13].Play("guva1"); StartCoroutine(FruitSplash());
                }
                #endregion
                #region fruits1
                else if (other.name.Equals("honeydewmelon"))
                {
                    // Row 1 follows the row 0 pattern, filling ins_fruit_row1 and row1fruits
                    // indices 0–13.
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[0].Play("honeydewmelon"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("indianprune"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[1].Play("indianprune"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Jackfruit"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[2].Play("Jackfruit"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Kiwi"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[3].Play("Kiwi"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Lime"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[4].Play("Lime"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("mango"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[5].Play("mango"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Nectarine"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[6].Play("Nectarine"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("honeydewmelon1"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[7].Play("honeydewmelon1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("indianprune1"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[8].Play("indianprune1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Jackfruit1"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[9].Play("Jackfruit1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Kiwi1"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[10].Play("Kiwi1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Lime1"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[11].Play("Lime1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("mango1"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[12].Play("mango1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Nectarine1"))
                {
                    StoreAndRetrieve.ins_fruit_row1.Add(other.gameObject.transform.parent.gameObject);
                    row1fruits[13].Play("Nectarine1"); StartCoroutine(FruitSplash());
                }


                #endregion
                #region fruits2
                else if (other.name.Equals("Orange"))
                {
                    // Rows 2 and 3 have six names each plus their "1" variants, so indices run
                    // 0–11, which matches the 12-entry threshold for those stages.
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[0].Play("Orange"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("papaya"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[1].Play("papaya"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Quince"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[2].Play("Quince"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Raspberry"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[3].Play("Raspberry"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("strawberries"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[4].Play("strawberries"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Tomato"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[5].Play("Tomato"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Orange1"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[6].Play("Orange1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("papaya1"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[7].Play("papaya1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Quince1"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[8].Play("Quince1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Raspberry1"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[9].Play("Raspberry1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("strawberries1"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[10].Play("strawberries1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Tomato1"))
                {
                    StoreAndRetrieve.ins_fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                    row2fruits[11].Play("Tomato1"); StartCoroutine(FruitSplash());
                }

                #endregion
                #region fruits3
                else if (other.name.Equals("ugli"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[0].Play("ugli"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Velvet Pink Banana"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[1].Play("Velvet Pink Banana"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("watermelon"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[2].Play("watermelon"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Ximenia caffra fruit"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[3].Play("Ximenia caffra fruit"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Yellow Passion"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[4].Play("Yellow Passion"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("zinfandel"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[5].Play("zinfandel"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("ugli1"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[6].Play("ugli1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Velvet Pink Banana1"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[7].Play("Velvet Pink Banana1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("watermelon1"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[8].Play("watermelon1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Ximenia caffra fruit1"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[9].Play("Ximenia caffra fruit1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("Yellow Passion1"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[10].Play("Yellow Passion1"); StartCoroutine(FruitSplash());
                }
                else if (other.name.Equals("zinfandel1"))
                {
                    StoreAndRetrieve.ins_fruit_row3.Add(other.gameObject.transform.parent.gameObject);
                    row3fruits[11].Play("zinfandel1"); StartCoroutine(FruitSplash());
                }
                #endregion
            }
            #endregion
        }
        else if (other.tag.Equals("Cage"))
        {
            #region parrot
            // Opens the cage. The cover is pinned, the smoke animator at child 3 plays, and the
            // top at child 0 is released and pushed up and left by impulses of 5.5 and 3.5. The
            // cage's children must keep this order: 0 top, 3 smoke, 4 parrot.
            cage_cover.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            smoke = other.gameObject.transform.GetChild(3).GetComponent<Animator>();
            smoke.Play("smoke");
            cage_top = other.gameObject.transform.GetChild(0).gameObject;
            cage_top.GetComponent<Rigidbody2D>().isKinematic = false;
            cage_top.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 5.5f, ForceMode2D.Impulse);
            cage_top.GetComponent<Rigidbody2D>().AddForce(Vector3.left * 3.5f, ForceMode2D.Impulse);
            // The parrot at child 4 becomes the one Update flies. Its body is made static, so only
            // MoveTowards moves it.
            parrot = other.gameObject.transform.GetChild(4).gameObject;
            parrot.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            bothit = true;
            cageCount--;
            // An opened cage counts once: its trigger is off until the cage is destroyed.
            other.enabled = false;
        
            del = other.gameObject.transform.parent.gameObject;
            // The last cage sets the scene and pendulum flags at once, while FinishGame waits in
            // Update until the parrot has flown.
            if (cageCount == 0) {

                SceneCtrl.Instance.gameover = true;
                Pendulum.Instance.cagerot = true;
            }
            #endregion
        }
        else if (other.tag.Equals("Bomb"))
        {
            #region grenade
            // Two-hit bomb. The first hit makes the body dynamic and pops it upward; the second
            // hit disables its physics, plays blast, sets broke and starts FruitSplash. Since s is
            // a single field, a first hit on one bomb followed by a hit on another bomb also
            // blasts.
            Rigidbody2D rb = other.GetComponent<Rigidbody2D>();
            if (s == 0)
            {
                Debug.Log("W_bomb:" + other.transform.parent.name);
                rb.isKinematic = false;
                rb.AddForce(Vector3.up * 5.5f, ForceMode2D.Impulse);
                s += 1;
            }
            else
            {
                rb.bodyType = RigidbodyType2D.Kinematic;
                rb.simulated = false;
                other.GetComponentInChildren<Animator>().Play("blast");
                Debug.Log("S:" + s);
                s = 0;
                broke = true;
                StartCoroutine(FruitSplash());
                // Swaps ss for sigleshot so FruitSplash can play the broken animation on
                // sigleshot.
                ss.SetActive(false);
                sigleshot.SetActive(true);
            }
            #endregion
        }
        else if (other.tag.Equals("Zombie"))
        {
            #region zombie
            // Outside level 7, each zombie hit lowers h_zombie. At exactly 0 the web breaks and
            // stopcol is hidden.
            if (!MoveScript.Instance.level7)
            {
                h_zombie -= 1;
                if (h_zombie == 0)
                {
                    web.Play("webbreak1");
                    stopcol.SetActive(false);
                }
            }
            else
            {
                // The first level 7 hit breaks the web, hides pshit, clears level7 on MoveScript7
                // and MoveScript8, and sets go_rope on both. Because level7 is now false, the
                // check below runs for that same hit too, lowering h_zombie and destroying the
                // zombie's parent. Example: with h_zombie 2, the first hit leaves 1, and the
                // second leaves 0 and plays webbreak1.
                if (MoveScript7.Instance.level7)
                {
                    web.Play("webbreak");
                    MoveScript.Instance.pshit.SetActive(false);
                    MoveScript7.Instance.level7 = false;
                    MoveScript8.Instance.level7 = false;
                    MoveScript8.Instance.go_rope = true;
                    MoveScript7.Instance.go_rope = true;
                }
                if (!MoveScript7.Instance.level7)
                {
                    h_zombie -= 1;
                    Destroy(other.gameObject.transform.parent.gameObject);
                    if (h_zombie == 0)
                    {
                        web.Play("webbreak1");
                        stopcol.SetActive(false);
                    }
                }
            }
            #endregion
        }else if(other.name.Equals("Rope0EdgeCollider") || other.name.Equals("Rope1EdgeCollider") || other.name.Equals("Rope2EdgeCollider") || other.name.Equals("Rope3EdgeCollider"))
        {
            // A rope edge collider that enters is made static so physics stops moving it.
            other.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

        }
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        // Only logs; solid collisions have no other effect here.
        Debug.Log("OttherCol:" + other.gameObject.name);
    }
    /// <summary>
    /// Started once per fruit hit and once by the bomb blast, so several runs can overlap. All of
    /// them share the static row lists and w_rope.
    /// </summary>
    IEnumerator FruitSplash()
    {
        // After a bomb blast, broken plays 0.5 s later and FinishGame follows 0.65 s after that.
        // The rope checks below still run afterwards.
        if (broke)
        {
            Debug.Log("Brokem");
            yield return new WaitForSeconds(.5f);
            sigleshot.GetComponent<Animator>().Play("broken");
            yield return new WaitForSeconds(.65f);
            ScoreUpdate.Instance.FinishGame();
        }

        // The stage checks run in sequence within one pass. A stage that clears raises w_rope, so
        // the next check runs at once against the next row's list.
        yield return new WaitForSeconds(0.5f);
        if (StoreAndRetrieve.w_rope == 0)
        {
            if (StoreAndRetrieve.ins_fruit_row0.Count != 0)
            {
                Debug.Log("Ins:" + StoreAndRetrieve.w_rope + "FCountIns:" + StoreAndRetrieve.ins_fruit_row0.Count);
                // Adds one point per run that finds pending hits, not one per fruit. The fruits
                // are destroyed on each run, but the list is cleared only when it holds rope0count
                // entries, so its count keeps growing across hits. Example: the 14th row 0 hit
                // brings the count to 14, which clears the list and sets w_rope to 1.
                ScoreUpdate.Instance.addInsScore(1);
                foreach (GameObject Fruit in StoreAndRetrieve.ins_fruit_row0)
                {
                    Destroy(Fruit);
                }
                if (StoreAndRetrieve.ins_fruit_row0.Count >= rope0count)
                {
                    StoreAndRetrieve.w_rope += 1;
                    StoreAndRetrieve.ins_fruit_row0.Clear();
                    i += 1;
                }
            }
        }if(StoreAndRetrieve.w_rope == 1)
        {
            if (StoreAndRetrieve.ins_fruit_row1.Count != 0)
            {
                ScoreUpdate.Instance.addInsScore(1);
                Debug.Log("I1:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.ins_fruit_row1.Count);

                foreach (GameObject Fruit in StoreAndRetrieve.ins_fruit_row1)
                {
                    Destroy(Fruit);
                }
                // Row 1 also clears at rope0count (14), matching its 14 names. Clearing it
                // destroys ropegroup 1 and waits a frame before raising i.
                if (StoreAndRetrieve.ins_fruit_row1.Count >= rope0count)
                {
                    StoreAndRetrieve.ins_fruit_row1.Clear();
                    Destroy(ropegroup[1]);
                    StoreAndRetrieve.w_rope += 1;
                    yield return new WaitForEndOfFrame();
                    i += 1;
                }
            }
        }
        if(StoreAndRetrieve.w_rope== 2)
        {
            if(StoreAndRetrieve.ins_fruit_row2.Count != 0)
            {
                ScoreUpdate.Instance.addInsScore(1);
                Debug.Log("I2:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.ins_fruit_row2.Count);
                foreach (GameObject Fruit in StoreAndRetrieve.ins_fruit_row2)
                {
                    Destroy(Fruit);
                }
                // Rows 2 to 5 clear at rope1count (12). Clearing row 2 also calls FinishGame.
                if (StoreAndRetrieve.ins_fruit_row2.Count >= rope1count)
                {
                    StoreAndRetrieve.ins_fruit_row2.Clear();
                    Destroy(ropegroup[2]);
                    StoreAndRetrieve.w_rope += 1;
                    yield return new WaitForEndOfFrame();
                    i += 1;
                    ScoreUpdate.Instance.FinishGame();
                }
            }
        }
        if (StoreAndRetrieve.w_rope == 3)
        {
            if (StoreAndRetrieve.ins_fruit_row3.Count != 0)
            {
                ScoreUpdate.Instance.addInsScore(1);
                Debug.Log("I3:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.ins_fruit_row3.Count);
                foreach (GameObject Fruit in StoreAndRetrieve.ins_fruit_row3)
                {
                    Destroy(Fruit);
                }
                if (StoreAndRetrieve.ins_fruit_row3.Count >= rope1count)
                {
                    StoreAndRetrieve.ins_fruit_row3.Clear();
                    Destroy(ropegroup[3]);
                    StoreAndRetrieve.w_rope += 1;
                    yield return new WaitForEndOfFrame();
                    // Clearing row 3 sets nxt and gameover, calls FinishGame, then waits 0.4 s.
                    // With nxt set, the next Start resets w_rope only if it is above 5.
                    StoreAndRetrieve.nxt = true;
                    i += 1;
                    gameover = true;
                    ScoreUpdate.Instance.FinishGame();
                    yield return new WaitForSeconds(.4f);
                }
            }
        }if (StoreAndRetrieve.w_rope == 4)
        {
            if (StoreAndRetrieve.ins_fruit_row4.Count != 0)
            {
                ScoreUpdate.Instance.addInsScore(1);
                Debug.Log("I3:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.ins_fruit_row4.Count);
                foreach (GameObject Fruit in StoreAndRetrieve.ins_fruit_row4)
                {
                    Destroy(Fruit);
                }
                if (StoreAndRetrieve.ins_fruit_row4.Count >= rope1count)
                {
                    // Clears like row 3, and also sets sec to false, after which OnTriggerEnter2D
                    // collects no more fruit.
                    StoreAndRetrieve.ins_fruit_row4.Clear();
                    Destroy(ropegroup[4]);
                    StoreAndRetrieve.w_rope += 1;
                    yield return new WaitForEndOfFrame();
                    StoreAndRetrieve.nxt = true;
                    StoreAndRetrieve.sec = false;
                    i += 1;
                    gameover = true;
                    ScoreUpdate.Instance.FinishGame();
                    yield return new WaitForSeconds(.4f);
                }
            }
        }
        if (StoreAndRetrieve.w_rope == 5)
        {
            if(StoreAndRetrieve.ins_fruit_row5.Count != 0){
                ScoreUpdate.Instance.addInsScore(1);
                Debug.Log("I3:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.ins_fruit_row5.Count);
                foreach (GameObject Fruit in StoreAndRetrieve.ins_fruit_row5)
                {
                    Destroy(Fruit);
                }
                // Row 5 clears the last rope group and leaves w_rope at 6, which the next Start
                // resets to 0 because nxt is set. Here the 0.4 s wait comes before FinishGame.
                if (StoreAndRetrieve.ins_fruit_row5.Count >= rope1count)
                {
                    StoreAndRetrieve.ins_fruit_row5.Clear();
                    Destroy(ropegroup[5]);
                    StoreAndRetrieve.w_rope += 1;
                    yield return new WaitForEndOfFrame();
                    StoreAndRetrieve.nxt = true;
                    i += 1;
                    gameover = true;
                    yield return new WaitForSeconds(.4f);
                    ScoreUpdate.Instance.FinishGame();
                }
            }
        }
    }

}
