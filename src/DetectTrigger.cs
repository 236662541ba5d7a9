/*
 * Turns 2D trigger contacts into fruit scoring and rope-clearing progress, with most of the shared
 * state held in static StoreAndRetrieve members. OnTriggerEnter2D sorts each contact by tag and
 * name. A cage locks a pendulum, a leaf-tagged fruit plays a matching animator state and queues
 * its parent object in one of six row lists, and a rope edge collider is frozen. Each queued fruit
 * also starts FruitSplash, which after half a second scores and destroys whatever sits in the list
 * chosen by StoreAndRetrieve.w_rope and adds that amount to Beecount. When Beecount reaches the
 * current rope's threshold, that rope plays its light state, loses its collider and has its group
 * destroyed; w_rope then moves on, and the later stages set gameover and may call
 * ScoreUpdate.FinishGame. Awake publishes the instance so other scripts can reach it through
 * Instance and call RopeFall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Rope progress lives in static StoreAndRetrieve fields, so it is shared with other scripts and is
/// not reset by this component's Start; only the counters declared here are reset per scene.
/// </summary>
public class DetectTrigger : MonoBehaviour
{

    /// <summary>
    /// Each Animator array is indexed by the fruit name order used in OnTriggerEnter2D. Rows 0 and
    /// 4 share fourteen names, rows 1 and 5 share another fourteen, and rows 2 and 3 use twelve
    /// each. ropes[n] is the rope for stage n, from 0 to 5. Every array must be at least that long
    /// in the inspector, or the matching hit throws an index exception.
    /// </summary>
    public Animator[] row0fruits, row1fruits, row2fruits, row3fruits, row4fruits,row5fruits, ropes;
    /// <summary>
    /// Guards RopeFall; this class only ever assigns it false.
    /// </summary>
    public bool fall;
    public GameObject powerbee;
    public Animator insect;
    /// <summary>
    /// ropegroup[n] is destroyed when FruitSplash clears rope stage n, for n from 0 to 5.
    /// </summary>
    public GameObject[] ropegroup;
    /// <summary>
    /// i counts cleared ropes and count counts leaf contacts; both are reset in Start and only ever
    /// increased in this class.
    /// </summary>
    int i, count;
    /// <summary>
    /// Beecount thresholds fixed in Awake: rope0count (14) serves stages 0 and 1, and rope1count
    /// (12) serves stages 2 and 3. Stages 4 and 5 use a literal 12 instead.
    /// </summary>
    int rope0count, rope1count;
    /// <summary>
    /// Set true when stage 3, 4 or 5 clears, and set back to false in Start.
    /// </summary>
    public bool gameover;
    /// <summary>
    /// Being static, revmonk is shared by every instance and keeps its value across scene loads;
    /// this class only ever sets it to true, from FruitSplash and from a monkey contact.
    /// </summary>
    public static bool revmonk=false;
    /// <summary>
    /// Holds the instance that ran Awake most recently, so with two DetectTrigger objects in a
    /// scene the later Awake wins.
    /// </summary>
    public static DetectTrigger det_ins;  

    /// <summary>
    /// Returns det_ins as is and creates nothing, so it is null until some DetectTrigger has run
    /// Awake.
    /// </summary>
    public static DetectTrigger Instance
    {
        get { return det_ins; }
    }

    /// <summary>
    /// Unity runs Awake on the scene's active objects before any Start, so other scripts can read
    /// Instance from their own Start.
    /// </summary>
    private void Awake()
    {

        det_ins = this;
        rope0count = 14;
        rope1count=12;

    }
    /// <summary>
    /// Set in the inspector. It picks which parrot objects are toggled when ropes 0 and 1 clear,
    /// and whether stage 3 (level 2) or stage 4 (level 3) calls FinishGame; stage 5 calls it at any
    /// level.
    /// </summary>
    public int level;
    /// <summary>
    /// Counts cage and leaf contacts together since Start. A cage lock happens only when a cage is
    /// the very first counted contact, and only the first three counted contacts move a ball
    /// effect.
    /// </summary>
    public int a;
    /// <summary>
    /// Toggled by index as ropes clear: parrot needs at least three entries and sec_parrot at least
    /// two.
    /// </summary>
    public GameObject[] parrot;
    public GameObject[] sec_parrot;
    public Animator ll;
    /// <summary>
    /// Reads ScoreUpdate.Instance, so that object must already be set up when this Start runs.
    /// </summary>
    void Start()
    {
        gameover = false;
        i = 0;
        // Starting at -1 means the first leaf contact leaves count at 0, the second at 1, and so
        // on.
        count = -1;
        ScoreUpdate.Instance.one = 0;
        fall = false;
         // Resetting a re-arms the first-contact cage lock and the three ball-effect slots for the
         // new scene.
         a = 0;
         if(StoreAndRetrieve.w_rope==0){
            StoreAndRetrieve.w_rope=0;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Two separate checks run on each contact. The Cage check stands alone, while the Leaf, monkey
    /// and rope-edge checks form one if/else-if chain. A monkey or rope edge is therefore handled
    /// only when the Leaf condition fails, including a Leaf contact that arrives while
    /// TimerControl.Instance.power is true.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("other:" + other.name);

        // A cage contact adds to a only while StoreAndRetrieve.zom is false, and it does anything
        // further only if it is named cage or cage1 and a has just become 1.
        if (other.tag.Equals("Cage") && StoreAndRetrieve.zom==false)
        {
            a++;
            if (other.name.Equals("cage") && a==1)
            {

                Pendulum.Instance.circlerop = other.gameObject;
                Pendulum.Instance.LockAnim();
                // GetComponentInParent checks parrot[0] itself before its ancestors, so the
                // nearest Animator going up the hierarchy is disabled; the parrot is then hidden.
                parrot[0].GetComponentInParent<Animator>().enabled = false;
                parrot[0].SetActive(false);
            }
            else if (other.name.Equals("cage1") && a == 1)
            {
                // The cage1 branch mirrors the cage branch, using Pendulum1 and parrot[1].
                Pendulum1.Instance.circlerop = other.gameObject;
                Pendulum1.Instance.LockAnim();
                parrot[1].GetComponentInParent<Animator>().enabled = false;
                   parrot[1].SetActive(false);
            }

        }

        // While TimerControl.Instance.power is true, leaf contacts neither add to a nor queue any
        // fruit.
        if (other.tag.Equals("Leaf") && TimerControl.Instance.power==false)
        {

            a++;
            // Example: if the first counted contact since Start is a leaf, a becomes 1 and
            // balleffect moves to it, and the next two leaves use balleffect1 and balleffect2.
            // From the fourth leaf on no effect moves, though scoring still happens. If a cage
            // came first, a is already 1, so the first leaf uses balleffect1.
            if (a == 1)
            {
                ScoreUpdate.Instance.balleffect.transform.position = other.gameObject.transform.position;
                ScoreUpdate.Instance.balle = true;
            }
            else if (a == 2)
            {
                ScoreUpdate.Instance.balleffect1.transform.position = other.gameObject.transform.position;
                ScoreUpdate.Instance.balle = true;
            }
            else if (a == 3)
            {
                ScoreUpdate.Instance.balleffect2.transform.position = other.gameObject.transform.position;
                ScoreUpdate.Instance.balle = true;

            }

            // count and hited change on every leaf contact, even one whose name matches no fruit
            // below.
            count = count + 1;
            StoreAndRetrieve.hited = false;

            Rigidbody2D r = other.GetComponent<Rigidbody2D>();

            // While sec is true, a name is looked up across rows 0 to 3 whatever w_rope is, so a
            // fruit from a later row can be queued early. It then stays in its list, not yet
            // destroyed, until FruitSplash runs with w_rope on that row.
            if (StoreAndRetrieve.sec == true)
            {
                if (other.name.Equals("apple"))
                {
          // The state played has exactly the collider's name, so renaming a fruit object means
          // renaming the state in the Animator at that index to match.
          row0fruits[0].Play("apple");
                    // Each queued fruit starts its own FruitSplash. Several hits inside half a
                    // second are handled together by the first coroutine to wake, and the later
                    // ones find the list already cleared unless more fruit arrived in the
                    // meantime.
                    StartCoroutine(FruitSplash());

                    // The collider's parent is queued rather than the collider, so FruitSplash
                    // later destroys that parent together with its children.
                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("banana"))
                {
    row0fruits[1].Play("banana");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("cantaloupe"))
                {
    row0fruits[2].Play("cantaloupe");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("dewberry"))
                { 
   row0fruits[3].Play("dewberry");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("eggfruit"))
                {
   row0fruits[4].Play("eggfruit");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("fig"))
                {
     row0fruits[5].Play("fig");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("guva"))
                {
     row0fruits[6].Play("guva");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("apple1"))
                {
     row0fruits[7].Play("apple1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("banana1"))
                {
   row0fruits[8].Play("banana1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("cantaloupe1"))
                {
    row0fruits[9].Play("cantaloupe1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("dewberry1"))
                {
     row0fruits[10].Play("dewberry1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("eggfruit1"))
                {
   row0fruits[11].Play("eggfruit1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("fig1"))
                {
    row0fruits[12].Play("fig1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("guva1"))
                {
  row0fruits[13].Play("guva1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row0.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("honeydewmelon"))
                {
     // Row 1 names, honeydewmelon through Nectarine followed by their 1-suffixed copies, map to
     // row1fruits indices 0 to 13 and queue into fruit_row1.
     row1fruits[0].Play("honeydewmelon");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("indianprune"))
                {
     row1fruits[1].Play("indianprune");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Jackfruit"))
                {
    // string.Equals is ordinal and case-sensitive, so "Jackfruit" matches but "jackfruit" does
    // not.
    row1fruits[2].Play("Jackfruit");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Kiwi"))
                {
   row1fruits[3].Play("Kiwi");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Lime"))
                {
     row1fruits[4].Play("Lime");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("mango"))
                {
      row1fruits[5].Play("mango");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Nectarine"))
                {
    row1fruits[6].Play("Nectarine");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("honeydewmelon1"))
                {
   row1fruits[7].Play("honeydewmelon1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("indianprune1"))
                {
    row1fruits[8].Play("indianprune1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Jackfruit1"))
                {
      row1fruits[9].Play("Jackfruit1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Kiwi1"))
                {
    row1fruits[10].Play("Kiwi1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Lime1"))
                {
    row1fruits[11].Play("Lime1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("mango1"))
                {
       row1fruits[12].Play("mango1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Nectarine1"))
                {
     row1fruits[13].Play("Nectarine1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row1.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Orange"))
                {
    // Row 2 holds twelve names, Orange through Tomato followed by their 1-suffixed copies, at
    // row2fruits indices 0 to 11.
    row2fruits[0].Play("Orange");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("papaya"))
                {
   row2fruits[1].Play("papaya");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);
                }
                else if (other.name.Equals("Quince"))
                {
     row2fruits[2].Play("Quince");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Raspberry"))
                {
       row2fruits[3].Play("Raspberry");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("strawberries"))
                {
    row2fruits[4].Play("strawberries");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Tomato"))
                {
     row2fruits[5].Play("Tomato");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Orange1"))
                {
     row2fruits[6].Play("Orange1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("papaya1"))
                {
    row2fruits[7].Play("papaya1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Quince1"))
                {
   row2fruits[8].Play("Quince1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Raspberry1"))
                {
     row2fruits[9].Play("Raspberry1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("strawberries1"))
                {
     row2fruits[10].Play("strawberries1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Tomato1"))
                {
     row2fruits[11].Play("Tomato1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row2.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("ugli"))
                {
    // Row 3 holds twelve names at row3fruits indices 0 to 11. Several contain spaces, which must
    // match the object names exactly.
    row3fruits[0].Play("ugli");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Velvet Pink Banana"))
                {
     row3fruits[1].Play("Velvet Pink Banana");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("watermelon"))
                {
      row3fruits[2].Play("watermelon");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Ximenia caffra fruit"))
                {
   row3fruits[3].Play("Ximenia caffra fruit");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Yellow Passion"))
                {
      row3fruits[4].Play("Yellow Passion");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("zinfandel"))
                {
      row3fruits[5].Play("zinfandel");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("ugli1"))
                {
     row3fruits[6].Play("ugli1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Velvet Pink Banana1"))
                {
      row3fruits[7].Play("Velvet Pink Banana1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("watermelon1"))
                {
      row3fruits[8].Play("watermelon1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Ximenia caffra fruit1"))
                {
   row3fruits[9].Play("Ximenia caffra fruit1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Yellow Passion1"))
                {
    row3fruits[10].Play("Yellow Passion1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("zinfandel1"))
                {
 row3fruits[11].Play("zinfandel1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row3.Add(other.gameObject.transform.parent.gameObject);

                }
            }
            // This check does not depend on sec. While w_rope is 4, a row-0 name is queued into
            // fruit_row4, and also into fruit_row0 if sec is still true. Once stage 3 clears, sec
            // is false and w_rope is 4, so only this block queues fruit.
            if (StoreAndRetrieve.w_rope == 4)
            {
                
                // Row 4 reuses the row-0 names at the same indices but plays them on row4fruits.
                if (other.name.Equals("apple"))
                {
  row4fruits[0].Play("apple");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("banana"))
                {
   row4fruits[1].Play("banana");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);


                }
                else if (other.name.Equals("cantaloupe"))
                {
    row4fruits[2].Play("cantaloupe");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("dewberry"))
                {
       row4fruits[3].Play("dewberry");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("eggfruit"))
                {
    row4fruits[4].Play("eggfruit");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("fig"))
                {
   row4fruits[5].Play("fig");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("guva"))
                {
      row4fruits[6].Play("guva");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);


                }

                else if (other.name.Equals("apple1"))
                {
   row4fruits[7].Play("apple1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("banana1"))
                {
     row4fruits[8].Play("banana1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);


                }
                else if (other.name.Equals("cantaloupe1"))
                {
 row4fruits[9].Play("cantaloupe1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("dewberry1"))
                {
   row4fruits[10].Play("dewberry1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("eggfruit1"))
                {
      row4fruits[11].Play("eggfruit1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("fig1"))
                {
 row4fruits[12].Play("fig1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("guva1"))
                {
  row4fruits[13].Play("guva1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row4.Add(other.gameObject.transform.parent.gameObject);


                }
            }
            // With w_rope at 5, the row-1 names play on row5fruits at the same indices and queue
            // into fruit_row5.
            if (StoreAndRetrieve.w_rope == 5)
            {
           
                if (other.name.Equals("honeydewmelon"))
                {
  row5fruits[0].Play("honeydewmelon");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("indianprune"))
                {
   row5fruits[1].Play("indianprune");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);


                }
                else if (other.name.Equals("Jackfruit"))
                {
      row5fruits[2].Play("Jackfruit");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Kiwi"))
                {
     row5fruits[3].Play("Kiwi");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Lime"))
                {
    row5fruits[4].Play("Lime");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("mango"))
                {
      row5fruits[5].Play("mango");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Nectarine"))
                {
      row5fruits[6].Play("Nectarine");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("honeydewmelon1"))
                {
     row5fruits[7].Play("honeydewmelon1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);


                }
                else if (other.name.Equals("indianprune1"))
                {
 row5fruits[8].Play("indianprune1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);


                }
                else if (other.name.Equals("Jackfruit1"))
                {
    row5fruits[9].Play("Jackfruit1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Kiwi1"))
                {
       row5fruits[10].Play("Kiwi1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Lime1"))
                {
     row5fruits[11].Play("Lime1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("mango1"))
                {
      row5fruits[12].Play("mango1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
                else if (other.name.Equals("Nectarine1"))
                {
 row5fruits[13].Play("Nectarine1");
                    StartCoroutine(FruitSplash());

                    StoreAndRetrieve.fruit_row5.Add(other.gameObject.transform.parent.gameObject);

                }
            }


        }
        else if (other.name.Equals("monkey"))
        {
            // A monkey contact plays the timer's monkey animation and sets revmonk, without
            // touching a or the fruit lists.
            TimerControl.Instance.playMonkeyanim();
            revmonk = true;
        }
        else if (other.name.Equals("Rope0EdgeCollider") || other.name.Equals("Rope1EdgeCollider") || other.name.Equals("Rope2EdgeCollider") || other.name.Equals("Rope3EdgeCollider"))
        {
            // Each rope edge object needs a Rigidbody2D, because the result is used without a null
            // check; making it static stops physics from moving it.
            other.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;


        }
    }

    /// <summary>
    /// Sets revmonk before the wait. After 0.5 s it checks stages 0 to 5 in order using separate
    /// ifs, so a stage that clears and advances w_rope lets the next stage's block run in the same
    /// pass on fruit already queued in its list. Stage 1 outside Level11, and stage 2, instead put
    /// w_rope back to 0.
    /// </summary>
    IEnumerator FruitSplash()
    {
        revmonk = true;
        yield return new WaitForSeconds(0.5f);
         Debug.Log("W_R:"+StoreAndRetrieve.w_rope+"-->Cnt:"+StoreAndRetrieve.fruit_row0.Count);
        // Stage 0 runs only with w_rope at 0 and at least one fruit in fruit_row0.
        if (StoreAndRetrieve.w_rope == 0 && StoreAndRetrieve.fruit_row0.Count != 0)
        {

            // Score is added once for the whole batch: three fruits queued within the window
            // produce one addScore(3) call.
            ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row0.Count);

            // Destroy takes effect at the end of the frame, so the objects still exist while this
            // loop runs.
            foreach (GameObject g in StoreAndRetrieve.fruit_row0)
            {
                Destroy(g);
            }

            // Beecount has to be increased before the Clear below, because it reads the list's
            // Count.
            StoreAndRetrieve.Beecount = StoreAndRetrieve.Beecount + StoreAndRetrieve.fruit_row0.Count;


            StoreAndRetrieve.fruit_row0.Clear();
            Debug.Log("BCNT:"+StoreAndRetrieve.Beecount+"RCNT:"+rope0count);
            // Example: Beecount 11 plus three fruits gives 14, which reaches rope0count, so
            // Beecount returns to 0 and rope 0 clears. With 12 plus three the total is 15 and it
            // still returns to 0, so any surplus above the threshold is not carried into the next
            // rope.
            if (StoreAndRetrieve.Beecount >= rope0count)
            {
                StoreAndRetrieve.Beecount = 0;

                StoreAndRetrieve.fruit_row0.Clear();
                ropes[0].Play("light");
                // Example: if fruit_row1 already holds two early-queued fruits, w_rope becoming 1
                // here lets the stage-1 block below score them in this same pass.
                StoreAndRetrieve.w_rope++;
                // The scene name decides which mover gets go_rope. Level8 to Level12 each set at
                // least one, other names set none, and the matching mover instance must exist in
                // that scene.
                var s = SceneManager.GetActiveScene().name;
                if(s.Equals("Level9") || s.Equals("Level10")){
                  MoveScript.Instance.go_rope=true;  
                }
                if(s.Equals("Level8")){
                   MoveScript7.Instance.go_rope=true;
                   MoveScript8.Instance.go_rope=true; 
                }
                if(s.Equals("Level11")){
                  MoveScript10.Instance.go_rope=true;  
                }
                if(s.Equals("Level12")){
                   MoveScript12.Instance.go_rope=true; 
                }
                // GetComponentInChildren finds the first EdgeCollider2D on the rope or one of its
                // active children; the group holding the rope is destroyed right after.
                ropes[0].GetComponentInChildren<EdgeCollider2D>().enabled = false;
                i++;

                Destroy(ropegroup[0]);
                // For levels 2 to 4, clearing rope 0 moves the visible parrot from index 0 to
                // index 1 and shows sec_parrot[1].
                if(level==2|| level==3 || level ==4){
                Debug.Log("Level:"+level);
                parrot[0].SetActive(false);
                parrot[1].SetActive(true);
                parrot[2].SetActive(false);
                sec_parrot[1].SetActive(true);
                }

            }
        }
        // Stage 1 also uses rope0count (14). It clears on MoveScript.Instance.phit as well, but
        // only once at least one fruit is in fruit_row1. When Beecount is below 14,
        // MoveScript.Instance is read, so it must exist in the scene.
        if (StoreAndRetrieve.w_rope==1 && StoreAndRetrieve.fruit_row1.Count != 0)
       {
        Debug.Log("I1:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.Beecount);

                ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row1.Count);
                foreach (GameObject g in StoreAndRetrieve.fruit_row1)
                {
                    Destroy(g);
                }
                StoreAndRetrieve.Beecount = StoreAndRetrieve.Beecount + StoreAndRetrieve.fruit_row1.Count;
                StoreAndRetrieve.fruit_row1.Clear();
                if (StoreAndRetrieve.Beecount >= rope0count || MoveScript.Instance.phit==true)
                {
                    StoreAndRetrieve.Beecount = 0;

                StoreAndRetrieve.fruit_row1.Clear();
                    ropes[1].Play("light");
                        // In Level11 this stage moves w_rope on to 2. In any other scene it clears
                        // level7 on MoveScript7 and MoveScript8, sets their go_rope, and returns
                        // w_rope to 0, so FruitSplash scores fruit_row0 again.
                        var s = SceneManager.GetActiveScene().name;
                        if (s.Equals("Level11"))
                        {
                        MoveScript.Instance.go_rope = true;
                            StoreAndRetrieve.w_rope++;
                        }
                        else
                        {
                        MoveScript7.Instance.level7 = false;
                        MoveScript8.Instance.level7 = false;
                        MoveScript7.Instance.go_rope = true;
                        MoveScript8.Instance.go_rope = true;
                        StoreAndRetrieve.w_rope = 0;
                    }

                 
                ropes[1].GetComponentInChildren<EdgeCollider2D>().enabled = false;
                    i++;
                    Destroy(ropegroup[1]);
                    // Levels 1 to 4 show parrot[2] and sec_parrot[0], while levels 5 and 6 show
                    // parrot[2] and switch from sec_parrot[0] to sec_parrot[1].
                    if(level==1 || level==2 || level==3 || level ==4)
                    {
                    parrot[1].SetActive(false);
                    parrot[2].SetActive(true);
                    sec_parrot[0].SetActive(true);
                    }
                    if(level==5 || level ==6){
                    parrot[1].SetActive(false);
                    parrot[2].SetActive(true);
                    sec_parrot[0].SetActive(false);
                    sec_parrot[1].SetActive(true);
                }
                    
                }
            }
            // Stage 2 clears at rope1count (12) or on phit. It drives MoveScript7 and MoveScript8
            // in every scene, so both must exist. The increment followed by the assignment leaves
            // w_rope at 0.
            if (StoreAndRetrieve.w_rope==2 && StoreAndRetrieve.fruit_row2.Count != 0)
            {
         Debug.Log("I2:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.fruit_row2.Count);
        
                ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row2.Count);
                foreach (GameObject g in StoreAndRetrieve.fruit_row2)
                {
                    Destroy(g);
                }
                StoreAndRetrieve.Beecount = StoreAndRetrieve.Beecount + StoreAndRetrieve.fruit_row2.Count;
                StoreAndRetrieve.fruit_row2.Clear();
                
         if (StoreAndRetrieve.Beecount >= rope1count || MoveScript.Instance.phit==true)
                {
                    StoreAndRetrieve.Beecount = 0;
                StoreAndRetrieve.fruit_row2.Clear();
                    StoreAndRetrieve.w_rope++;
                ropes[2].Play("light");
                    MoveScript7.Instance.go_rope = true;
                    MoveScript8.Instance.go_rope = true;
                    StoreAndRetrieve.w_rope = 0;
                ropes[2].GetComponentInChildren<EdgeCollider2D>().enabled = false;
                    i++;
                    Destroy(ropegroup[2]);
                }
            }
         // Stage 3 clears at 12 and sets w_rope to 4, nxt true, sec false and gameover true. With
         // sec false, OnTriggerEnter2D stops queueing rows 0 to 3, and only level 2 finishes the
         // game at this point.
         if (StoreAndRetrieve.w_rope==3 && StoreAndRetrieve.fruit_row3.Count != 0)
                {
         Debug.Log("I3:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.fruit_row3.Count);
        
                ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row3.Count);
                foreach (GameObject g in StoreAndRetrieve.fruit_row3)
                {
                    Destroy(g);
                }
                StoreAndRetrieve.Beecount = StoreAndRetrieve.Beecount + StoreAndRetrieve.fruit_row3.Count;
                StoreAndRetrieve.fruit_row3.Clear();
         if (StoreAndRetrieve.Beecount >= rope1count)
                {
                    StoreAndRetrieve.Beecount = 0;
                StoreAndRetrieve.fruit_row3.Clear();
                    StoreAndRetrieve.w_rope++;
                ropes[3].Play("light");
                ropes[3].GetComponentInChildren<EdgeCollider2D>().enabled = false;
                    i++;
                    StoreAndRetrieve.nxt = true;
                    StoreAndRetrieve.sec = false;
                    Destroy(ropegroup[3]);
                    gameover = true;
                    if(level==2)
                    {
                        ScoreUpdate.Instance.FinishGame();
                    }
                }
            }
        // Stage 4 uses a literal threshold of 12. Clearing it moves w_rope to 5, sets nxt and
        // gameover, and finishes the game only at level 3.
        if (StoreAndRetrieve.w_rope == 4 && StoreAndRetrieve.fruit_row4.Count != 0)
            {
            ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row4.Count);
            Debug.Log("I3:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.Beecount);
                foreach (GameObject g in StoreAndRetrieve.fruit_row4)
                {
                    Destroy(g);
                }
                StoreAndRetrieve.Beecount = StoreAndRetrieve.Beecount + StoreAndRetrieve.fruit_row4.Count;
                StoreAndRetrieve.fruit_row4.Clear();
                if (StoreAndRetrieve.Beecount >= 12)
                {
                    StoreAndRetrieve.Beecount = 0;

                StoreAndRetrieve.fruit_row4.Clear();
                    StoreAndRetrieve.w_rope++;
                ropes[4].Play("light");
                ropes[4].GetComponentInChildren<EdgeCollider2D>().enabled = false;
                    StoreAndRetrieve.nxt = true;

                    i++;
                    gameover = true;
                    Destroy(ropegroup[4]);
                if(level==3)
                    {
                        ScoreUpdate.Instance.FinishGame();
                    }
                }
            }
        // Stage 5 has the same threshold of 12 and leaves w_rope at 6. No stage block or trigger
        // block matches 6, so later contacts and later FruitSplash runs score nothing.
        if (StoreAndRetrieve.w_rope == 5 && StoreAndRetrieve.fruit_row5.Count != 0)
            {
            ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row5.Count);
            Debug.Log("I3:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.fruit_row5.Count);
                foreach (GameObject g in StoreAndRetrieve.fruit_row5)
                {
                    Destroy(g);
                }
                StoreAndRetrieve.Beecount = StoreAndRetrieve.Beecount + StoreAndRetrieve.fruit_row5.Count;
                StoreAndRetrieve.fruit_row5.Clear();
                if (StoreAndRetrieve.Beecount >= 12)
                {
                    StoreAndRetrieve.Beecount = 0;
                StoreAndRetrieve.fruit_row5.Clear();
                    StoreAndRetrieve.w_rope++;
                ropes[5].Play("light");
                ropes[5].GetComponentInChildren<EdgeCollider2D>().enabled = false;
                    StoreAndRetrieve.nxt = true;

                    i++;
                    gameover = true;
                    Destroy(ropegroup[5]);
                // Rope 5 is the last rope: clearing it ends the level, level 4 included, once.
                ScoreUpdate.Instance.FinishGame();
            }
        }

    }
    /// <summary>
    /// Makes the Rigidbody2D on ropes[1] or its nearest ancestor dynamic with four times the
    /// gravity, so the rope drops. That body must exist, since it is used without a null check.
    /// This method leaves fall false, so each call passes the guard again.
    /// </summary>
    public void RopeFall()
    {
        if (fall == false)
        {
            ropes[1].GetComponentInParent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            ropes[1].GetComponentInParent<Rigidbody2D>().gravityScale = 4f;
            // Adds one to w_rope directly, which changes the row FruitSplash scores next without
            // going through that row's Beecount threshold.
            StoreAndRetrieve.w_rope++;
            fall = false;
            Debug.Log("RopeFall");
        }
    }
    /// <summary>
    /// Waits 1.1 seconds and then only logs. It runs only when passed to StartCoroutine, because
    /// calling it directly merely builds the iterator.
    /// </summary>
    IEnumerator RopeApple()
    {
        yield return new WaitForSeconds(1.1f);
        Debug.Log("RopeApp");
   }




}
