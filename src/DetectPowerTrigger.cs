/*
 * Handles 2D trigger contacts for a staged fruit-and-rope game loop. A "Leaf"-tagged collider that
 * enters while TimerControl.Instance.power is false is released to fall. Its parent object is
 * queued, by the collider's name, into one of the six shared StoreAndRetrieve.fruit_row lists, a
 * matching Animator state is played, and FruitSplash is started. After half a second, FruitSplash
 * scores and destroys the queue for the current StoreAndRetrieve.w_rope stage and adds the count
 * to StoreAndRetrieve.Beecount. Once the tally reaches that stage's threshold, it clears the rope,
 * advances w_rope and resets the tally. Contacts named "monkey", rope edge colliders, and the tags
 * "Zombie" and "Bomb" each get their own response.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity calls OnTriggerEnter2D here only when one of the two colliders is a trigger and at least
/// one of the objects carries a Rigidbody2D.
/// </summary>
public class DetectPowerTrigger : MonoBehaviour
{
	#region mystring

	/// <summary>
	/// Each row array must hold enough Animators for the indexes used below: rows 0, 1, 4 and 5 are
	/// indexed 0 to 13, and rows 2 and 3 are indexed 0 to 11.
	/// </summary>
	public Animator[] row0fruits;
	public Animator[] row1fruits;
	public Animator[] row2fruits;
	public Animator[] row3fruits;
	public Animator[] row4fruits;
	public Animator[] row5fruits;

	/// <summary>
	/// Indexed 0 to 5, one entry per stage, by FruitSplash; RopeFall also uses entry 1.
	/// </summary>
	public Animator[] ropes;
	/// <summary>
	/// Set true by a "Bomb" contact; while it is true, RopeFall does nothing.
	/// </summary>
	public bool fall;
	public GameObject powerbee;

    /// <summary>
    /// Overwritten on every "Zombie" contact with the Animator found on that object or its
    /// children.
    /// </summary>
    public Animator insect;

    /// <summary>
    /// Reset to 0 in Start and incremented each time FruitSplash advances a stage.
    /// </summary>
    int i;
	/// <summary>
	/// Entry k is destroyed when stage k reaches its threshold, so the array needs six entries.
	/// </summary>
	public GameObject[] ropegroup;
	/// <summary>
	/// Starts at -1 in Start, so the first "Leaf" contact brings it to 0.
	/// </summary>
	int count;
	/// <summary>
	/// Thresholds set in Awake: stages 0 and 1 compare Beecount against rope0count (14), and stages
	/// 2 to 5 against rope1count (12).
	/// </summary>
	int rope0count;
	int rope1count;
	/// <summary>
	/// Set true when stage 3, 4 or 5 reaches its threshold; Start resets it.
	/// </summary>
	public bool gameover;
	/// <summary>
	/// Set in the Inspector; only the value 1 makes clearing stage 0 set
	/// MoveScript.Instance.go_rope.
	/// </summary>
	public int level;
	/// <summary>
	/// Filled in Awake; if several instances exist, the one whose Awake ran last is what Instance
	/// returns.
	/// </summary>
	public static DetectPowerTrigger det_ins;



	/// <summary>
	/// Static, so it is shared by all instances and keeps its value across scene loads. FruitSplash
	/// and a "monkey" contact set it true, and Start clears it only when StoreAndRetrieve.nxt is
	/// false.
	/// </summary>
	public static bool revmonk=false;
	
	

	#endregion	
	public static DetectPowerTrigger Instance
    {
        get
        {
			return det_ins;
        }
    }
    void Awake()
    {
        // Assigned in Awake so that other scripts reading Instance from their own Start see this
        // object.
        det_ins = this;
		rope0count=14;
		rope1count=12;
    }
	/// <summary>
	/// Resets the per-run state, including the shared stage counter StoreAndRetrieve.w_rope, which
	/// is set back to 0 on every Start. ScoreUpdate.Instance must already exist when this runs.
	/// </summary>
	void Start ()
	{
		gameover=false;


		i=0;
		count=-1;
		ScoreUpdate.Instance.one=0;
		fall = false;
		StoreAndRetrieve.w_rope = 0;
		// The replay flag is consumed here, so only the first Start after it is set logs the
		// replay.
		if(SceneCtrl.replay)
		{
			Debug.Log("Replay");
			StoreAndRetrieve.w_rope=0;
			SceneCtrl.replay=false;
		}
		Debug.Log("NonStop:"+StoreAndRetrieve.nxt+"-->REV:"+revmonk);
		// Clears the static revmonk only when the previous run did not set nxt; otherwise revmonk
		// keeps its value into this scene.
		if(!StoreAndRetrieve.nxt && revmonk)
		{
			StoreAndRetrieve.w_rope=0;
			Debug.Log("NonStop");
			revmonk=false;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The chain is an else-if, so only the first matching case runs. A "Leaf" contact while power
	/// is true is not handled as fruit and falls through to the name and tag checks below.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		Debug.Log("TrigIns:"+other);
		// The fruit branch needs both the "Leaf" tag and TimerControl's power flag to be false.
		if (other.tag.Equals ("Leaf") && !(TimerControl.Instance.power)) {
			
			// GetComponentInParent searches the collider's own object first and then walks up the
			// hierarchy. The body it finds is switched to Dynamic with gravity scale 6, so it
			// starts dropping.
			other.GetComponentInParent<Rigidbody2D> ().bodyType = RigidbodyType2D.Dynamic;
			other.GetComponentInParent<Rigidbody2D> ().gravityScale = 6f;
			count=count+1;
			// The shared hited flag is cleared on every leaf contact, whatever name the collider
			// has.
			StoreAndRetrieve.hited=false;
			Rigidbody2D rope_rig = other.GetComponent<Rigidbody2D> ();

			// Rows 0 to 3 are filled only while StoreAndRetrieve.sec is true, whatever the current
			// w_rope. Objects queued for a row other than the current stage stay in their list
			// until FruitSplash reaches that stage.
			if(StoreAndRetrieve.sec)
			{
				// In row 0, each of seven base names maps to indexes 0 to 6. The state played has
				// the same name as the collider, so an unknown name queues nothing and starts no
				// coroutine.
				if (other.name.Equals ("apple")) {
					
					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);

					row0fruits [0].Play ("apple");
					
					StartCoroutine (FruitSplash ());
				
				} else if (other.name.Equals ("banana")) 
				{

					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);
					row0fruits [1].Play ("banana");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("cantaloupe")) {
					
					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);
					row0fruits [2].Play ("cantaloupe");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("dewberry")) {
					
					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);

					row0fruits [3].Play ("dewberry");
					StartCoroutine (FruitSplash ());
					
				} 
				else if (other.name.Equals ("eggfruit")) {
					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);

					row0fruits [4].Play ("eggfruit");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("fig")) {
					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);

					row0fruits [5].Play ("fig");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("guva")) {
					
					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);

					row0fruits [6].Play ("guva");
					StartCoroutine (FruitSplash ());
					
				} 
				else if (other.name.Equals ("apple1")) {

					// The "1" variants in row 0 use indexes 7 to 13 and play states that keep the
					// "1" suffix. For example, "apple1" plays "apple1" on row0fruits[7].
					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);
					row0fruits [7].Play ("apple1");
					StartCoroutine (FruitSplash ());

				} else if (other.name.Equals ("banana1")) {
					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);

					row0fruits [8].Play ("banana1");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("cantaloupe1")) {

					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);
					row0fruits [9].Play ("cantaloupe1");
					StartCoroutine (FruitSplash ());
				
				} else if (other.name.Equals ("dewberry1")) {

					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);
					row0fruits [10].Play ("dewberry1");
					StartCoroutine (FruitSplash ());
					
				} 
				else if (other.name.Equals ("eggfruit1")) {

					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);
					row0fruits [11].Play ("eggfruit1");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("fig1")) {

					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);
					row0fruits [12].Play ("fig1");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("guva1")) {

					StoreAndRetrieve.fruit_row0.Add (other.gameObject.transform.parent.gameObject);
					row0fruits [13].Play ("guva1");
					StartCoroutine (FruitSplash ());					
				} 
				// row 1
				else if (other.name.Equals ("honeydewmelon")) {

					// Row 1 uses the same 7 + 7 layout as row 0, with the names honeydewmelon to
					// Nectarine.
					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);
					row1fruits [0].Play ("honeydewmelon");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("indianprune")) {
					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);

					row1fruits [1].Play ("indianprune");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Jackfruit")) {

					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);
					row1fruits [2].Play ("Jackfruit");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("Kiwi")) {
					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);

					row1fruits [3].Play ("Kiwi");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Lime")) {
					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);

					row1fruits [4].Play ("Lime");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("mango")) {

					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);
					row1fruits [5].Play ("mango");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("Nectarine")) {
					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);
				
					row1fruits [6].Play ("Nectarine");
					StartCoroutine (FruitSplash ());
					
				} 
				else if (other.name.Equals ("honeydewmelon1")) {

					// Unlike row 0, the "1" variants in row 1 play the base state name on their
					// own Animator. For example, "honeydewmelon1" plays "honeydewmelon" on
					// row1fruits[7].
					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);
					row1fruits [7].Play ("honeydewmelon");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("indianprune1")) { 
					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);
					
					row1fruits [8].Play ("indianprune");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Jackfruit1")) {

					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);
					row1fruits [9].Play ("Jackfruit");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("Kiwi1")) {
					
					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);					
					row1fruits [10].Play ("Kiwi");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Lime1")) { 
					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);
					
					row1fruits [11].Play ("Lime");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("mango1")) {

					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);
					row1fruits [12].Play ("mango");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("Nectarine1")) {
					StoreAndRetrieve.fruit_row1.Add (other.gameObject.transform.parent.gameObject);
					
					row1fruits [13].Play ("Nectarine");
					StartCoroutine (FruitSplash ());
					
				} 
				//row 2
				else if (other.name.Equals ("Orange")) {

					// Row 2 has six base names at indexes 0 to 5 and their "1" variants at 6 to
					// 11, so row2fruits needs twelve entries.
					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);
					row2fruits [0].Play ("Orange");
					StartCoroutine (FruitSplash ());

				} else if (other.name.Equals ("papaya")) {

					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);
					row2fruits [1].Play ("papaya");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Quince")) {

					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);
					row2fruits [2].Play ("Quince");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Raspberry")) {

					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);
					row2fruits [3].Play ("Raspberry");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("strawberries")) {

					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);
					row2fruits [4].Play ("strawberries");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Tomato")) {

					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);
					row2fruits [5].Play ("Tomato");
					StartCoroutine (FruitSplash ());
					
				} 
				else if (other.name.Equals ("Orange1")) {

					// In row 2 the variants are offset by 6: "Orange1" plays "Orange" on
					// row2fruits[6].
					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);
					row2fruits [6].Play ("Orange");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("papaya1")) {

					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);					
					row2fruits [7].Play ("papaya");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Quince1")) {

					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);					
					row2fruits [8].Play ("Quince");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Raspberry1")) {
					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);

					row2fruits [9].Play ("Raspberry");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("strawberries1")) {

					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);
					row2fruits [10].Play ("strawberries");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Tomato1")) {
					StoreAndRetrieve.fruit_row2.Add (other.gameObject.transform.parent.gameObject);

					row2fruits [11].Play ("Tomato");
					StartCoroutine (FruitSplash ());
					
				}
				else if (other.name.Equals ("ugli")) {
					// Row 3 follows the same 6 + 6 layout as row 2. The queueing and the Play call
					// share one line here.
					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);								row3fruits [0].Play ("ugli");
					StartCoroutine (FruitSplash ());

				} else if (other.name.Equals ("Velvet Pink Banana")) {
					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);
					
					row3fruits [1].Play ("Velvet Pink Banana");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("watermelon")) {
					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);

					row3fruits [2].Play ("watermelon");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Ximenia caffra fruit")) {
					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);
					row3fruits [3].Play ("Ximenia caffra fruit");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Yellow Passion")) {
					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);
					row3fruits [4].Play ("Yellow Passion");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("zinfandel")) {

					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);
					row3fruits [5].Play ("zinfandel");
					StartCoroutine (FruitSplash ());
					
				} 	
				else if (other.name.Equals ("ugli1")) {
					
					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);					
					row3fruits [6].Play ("ugli");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("Velvet Pink Banana1")) {

					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);										
					row3fruits [7].Play ("Velvet Pink Banana");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("watermelon1")) {
					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);
					row3fruits [8].Play ("watermelon");
					StartCoroutine (FruitSplash ());

				} else if (other.name.Equals ("Ximenia caffra fruit1")) {

					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);

					row3fruits [9].Play ("Ximenia caffra fruit");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Yellow Passion1")) {

					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);
					row3fruits [10].Play ("Yellow Passion");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("zinfandel1")) {

					StoreAndRetrieve.fruit_row3.Add (other.gameObject.transform.parent.gameObject);

					row3fruits [11].Play ("zinfandel");
					StartCoroutine (FruitSplash ());
					
				}
			}



			// Row 4 is filled only when the stage counter is exactly 4, and it reuses row 0's
			// names and state names. If sec is also true at that point, a name such as "apple" is
			// queued in both fruit_row0 and fruit_row4 and FruitSplash is started twice.
			if(StoreAndRetrieve.w_rope == 4)
			{
						// row 0
				if (other.name.Equals ("apple")) {

					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);

					row4fruits [0].Play ("apple");
					
					StartCoroutine (FruitSplash ());
				
				} else if (other.name.Equals ("banana")) 
				{

					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);
					row4fruits [1].Play ("banana");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("cantaloupe")) {

					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);
					row4fruits [2].Play ("cantaloupe");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("dewberry")) {

					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);
					row4fruits [3].Play ("dewberry");
					StartCoroutine (FruitSplash ());
					
				} 
				else if (other.name.Equals ("eggfruit")) {

					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);

					row4fruits [4].Play ("eggfruit");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("fig")) {

					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);

					row4fruits [5].Play ("fig");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("guva")) {

					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);

					row4fruits [6].Play ("guva");
					StartCoroutine (FruitSplash ());
					
				} 
				else if (other.name.Equals ("apple1")) {
					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);

					row4fruits [7].Play ("apple1");
					StartCoroutine (FruitSplash ());

				} else if (other.name.Equals ("banana1")) {
					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);

					row4fruits [8].Play ("banana1");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("cantaloupe1")) {

					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);
					row4fruits [9].Play ("cantaloupe1");
					StartCoroutine (FruitSplash ());
				
				} else if (other.name.Equals ("dewberry1")) { 
				
					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);
					row4fruits [10].Play ("dewberry1");
					StartCoroutine (FruitSplash ());
					
				} 
				else if (other.name.Equals ("eggfruit1")) {

					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);
					row4fruits [11].Play ("eggfruit1");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("fig1")) {
					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);
					row4fruits [12].Play ("fig1");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("guva1")) {
					StoreAndRetrieve.fruit_row4.Add (other.gameObject.transform.parent.gameObject);
					row4fruits [13].Play ("guva1");
					StartCoroutine (FruitSplash ());					
				}
			}	


			// Row 5 is filled only at stage 5 and mirrors row 1: the same names, with the "1"
			// variants playing the base state names.
			if(StoreAndRetrieve.w_rope == 5)
			{
				// row 1
				if (other.name.Equals ("honeydewmelon")) {

					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);

					row5fruits [0].Play ("honeydewmelon");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("indianprune")) {

					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);

					row5fruits [1].Play ("indianprune");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Jackfruit")) {

					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
					row5fruits [2].Play ("Jackfruit");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("Kiwi")) {
					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);

					row5fruits [3].Play ("Kiwi");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Lime")) {
					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
					
					row5fruits [4].Play ("Lime");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("mango")) {

					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
					row5fruits [5].Play ("mango");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("Nectarine")) {
					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
					
					row5fruits [6].Play ("Nectarine");
					StartCoroutine (FruitSplash ());
					
				} 
				else if (other.name.Equals ("honeydewmelon1")) {
					
					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
					row5fruits [7].Play ("honeydewmelon");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("indianprune1")) {
					
					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
										
					row5fruits [8].Play ("indianprune");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Jackfruit1")) {
					
					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
					row5fruits [9].Play ("Jackfruit");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("Kiwi1")) {
					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
					row5fruits [10].Play ("Kiwi");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("Lime1")) { 
					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
					
					row5fruits [11].Play ("Lime");
					StartCoroutine (FruitSplash ());
					
				} else if (other.name.Equals ("mango1")) {
					
					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
					row5fruits [12].Play ("mango");
					StartCoroutine (FruitSplash ());
				} else if (other.name.Equals ("Nectarine1")) {
					StoreAndRetrieve.fruit_row5.Add (other.gameObject.transform.parent.gameObject);
										
					row5fruits [13].Play ("Nectarine");					
					StartCoroutine (FruitSplash ());
					
				} 
			}
			
		} 
		else if (other.name.Equals ("monkey")) {
			// A "monkey" contact triggers TimerControl's monkey animation and sets revmonk, which
			// Start reads on the next scene load.
			TimerControl.Instance.playMonkeyanim ();
			revmonk=true;
		}
		else if (other.name.Equals ("Rope0EdgeCollider") || other.name.Equals ("Rope1EdgeCollider")|| other.name.Equals ("Rope2EdgeCollider")|| other.name.Equals ("Rope3EdgeCollider")) {
			// Rope edge colliders that enter this trigger are frozen by switching their body to
			// Static.
			other.GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Static;
		}
		 else if (other.tag.Equals ("Zombie")) {
			// GetComponentInChildren also checks the zombie's own object, so insect may be on the
			// collider itself.
			insect= other.GetComponentInChildren<Animator>();

			insect.Play ("zombiedie");
			insect.GetComponentInParent<Rigidbody2D> ().bodyType = RigidbodyType2D.Dynamic;
			// The velocity is zeroed before gravity scale 3 is applied, so the zombie drops from
			// rest instead of keeping its previous motion.
			insect.GetComponentInParent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
			insect.GetComponentInParent<Rigidbody2D> ().gravityScale = 3f;
		} else if (other.tag.Equals ("Bomb")) {
			// Setting fall blocks any later RopeFall call. The bomb is flung down and to the left
			// at (-50, -20), and powerbee is shown.
			fall = true;
			other.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-50, -20);
			powerbee.SetActive (true);
		} 
		   
	}
	/// <summary>
	/// Every fruit hit starts its own copy of this coroutine. After the 0.5 s wait, the first copy
	/// to resume processes everything queued for the current stage. Later copies find the list
	/// empty and skip it because of the Count != 0 guards; for example, three hits within half a
	/// second score 3 in the first copy and nothing in the other two. The stage blocks are separate
	/// ifs, so a block that advances w_rope can let the next stage's block run in the same pass.
	/// </summary>
	IEnumerator FruitSplash()
	{
		// Set before the wait, so a scene reload during that half second still sees revmonk as
		// true.
		revmonk=true;
		yield return new WaitForSeconds(0.5f);
		// Stage 0 consumes fruit_row0 only while w_rope is 0; at any other stage this list is left
		// untouched.
		if (StoreAndRetrieve.w_rope == 0 && StoreAndRetrieve.fruit_row0.Count != 0) 
		{
			ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row0.Count);
			// Destroy only marks the objects for removal later in the frame. The list is not
			// changed while it is iterated, and Clear afterwards drops the references.
			foreach (GameObject obj in StoreAndRetrieve.fruit_row0) {
				Destroy (obj);
			}
			StoreAndRetrieve.Beecount += StoreAndRetrieve.fruit_row0.Count;

			StoreAndRetrieve.fruit_row0.Clear ();
			Debug.Log ("I:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.Beecount);
			// The tally carries over from batch to batch. For example, 10 earlier plus 5 now gives
			// 15, which is at least 14, so the stage advances and Beecount resets to 0, dropping
			// the extra 1.
			if (StoreAndRetrieve.Beecount >= rope0count) 
			{
				
				ropes[0].Play("light");
				
				StoreAndRetrieve.w_rope++;

				Destroy(ropegroup[0]);

				ropes[0].GetComponentInChildren<EdgeCollider2D>().enabled=false;
				i++;				

				StoreAndRetrieve.fruit_row0.Clear();
				StoreAndRetrieve.Beecount = 0;
				// Only on level 1 does clearing the first stage set MoveScript's go_rope.
				if (level == 1) {
					MoveScript.Instance.go_rope = true;
				}
			}
		}
		
		// If the stage-0 block just advanced w_rope to 1 and fruit_row1 already holds queued
		// objects, this block runs in the same pass.
		if (StoreAndRetrieve.w_rope == 1 && StoreAndRetrieve.fruit_row1.Count != 0) 
		{
			Debug.Log ("I1:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.Beecount);
			ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row1.Count);
			foreach (GameObject obj in StoreAndRetrieve.fruit_row1) {
				Destroy (obj);
			}

			StoreAndRetrieve.Beecount += StoreAndRetrieve.fruit_row1.Count;

			StoreAndRetrieve.fruit_row1.Clear ();
			// Stage 1 also uses the threshold of 14 from rope0count.
			if (StoreAndRetrieve.Beecount >= rope0count) 
			{
					
				
				ropes[1].Play("light1");
				Destroy(ropegroup[1]);

				StoreAndRetrieve.w_rope++;

				ropes[1].GetComponentInChildren<EdgeCollider2D>().enabled=false;
				i++;
				
				StoreAndRetrieve.fruit_row1.Clear();
				StoreAndRetrieve.Beecount = 0;
			}
		}
		
		
		if (StoreAndRetrieve.w_rope == 2 && StoreAndRetrieve.fruit_row2.Count != 0) 
		{
			Debug.Log ("I2:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.fruit_row2.Count);
			ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row2.Count);
			foreach (GameObject obj in StoreAndRetrieve.fruit_row2) {
				Destroy (obj);
			}

			StoreAndRetrieve.Beecount += StoreAndRetrieve.fruit_row2.Count;

			StoreAndRetrieve.fruit_row2.Clear ();
			// Stages 2 to 5 use rope1count, a threshold of 12.
			if (StoreAndRetrieve.Beecount >= rope1count) 
			{

				ropes[2].Play("light2");
				Destroy(ropegroup[2]);

				StoreAndRetrieve.w_rope++;

				ropes[2].GetComponentInChildren<EdgeCollider2D>().enabled=false;
				i++;
				
				StoreAndRetrieve.fruit_row2.Clear();
				StoreAndRetrieve.Beecount = 0;
				// Clearing stage 2 sets nxt, which makes the next Start keep revmonk instead of
				// clearing it.
				StoreAndRetrieve.nxt=true;
			}
		}


		if (StoreAndRetrieve.w_rope == 3 && StoreAndRetrieve.fruit_row3.Count != 0) 
		{
			Debug.Log ("I3:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.fruit_row3.Count);
			ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row3.Count);
			foreach (GameObject obj in StoreAndRetrieve.fruit_row3) {
				Destroy (obj);
			}

			StoreAndRetrieve.Beecount += StoreAndRetrieve.fruit_row3.Count;

			StoreAndRetrieve.fruit_row3.Clear ();
			if (StoreAndRetrieve.Beecount >= rope1count) 
			{

				ropes[3].Play("light3");
				Destroy(ropegroup[3]);

				StoreAndRetrieve.w_rope++;

				ropes[3].GetComponentInChildren<EdgeCollider2D>().enabled=false;
				i++;
				StoreAndRetrieve.nxt = true;
				// Clearing stage 3 sets sec to false, so rows 0 to 3 stop being filled, and marks
				// gameover.
				StoreAndRetrieve.sec = false;
				gameover=true;
				// The 0.4 s pause comes after w_rope has advanced to 4 but before Beecount is
				// reset. Row-4 hits landing in this window are queued for stage 4 while the old
				// tally is still held.
				yield return new WaitForSeconds(0.4f);
				StoreAndRetrieve.fruit_row3.Clear();
				StoreAndRetrieve.Beecount = 0;
				MoveScript.Instance.go_rope = true;
			}
		}


// row 4

		if (StoreAndRetrieve.w_rope == 4 && StoreAndRetrieve.fruit_row4.Count != 0) 
		{
			// Stage 4 is processed in the same way from fruit_row4, against the threshold of 12.
			ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row4.Count);
			Debug.Log ("I3:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.Beecount);
			foreach (GameObject obj in StoreAndRetrieve.fruit_row4) {
				Destroy (obj);
			}

			StoreAndRetrieve.Beecount += StoreAndRetrieve.fruit_row4.Count;

			StoreAndRetrieve.fruit_row4.Clear ();
			if (StoreAndRetrieve.Beecount >= rope1count) 
			{
					
				// Stage 4 reuses the "light" state name on its own rope Animator, ropes[4].
				ropes[4].Play("light");	
				Destroy (ropegroup[4]);

				StoreAndRetrieve.w_rope++;

				ropes[4].GetComponentInChildren<EdgeCollider2D>().enabled=false;
				StoreAndRetrieve.nxt=true;					
				i++;		
				
				gameover=true;
				yield return new WaitForSeconds(0.4f);
				StoreAndRetrieve.fruit_row4.Clear();
				StoreAndRetrieve.Beecount = 0;
				MoveScript.Instance.go_rope = true;
			}
		}
		// row 5
				if (StoreAndRetrieve.w_rope == 5 && StoreAndRetrieve.fruit_row5.Count != 0) 
		{
			// Stage 5 is the last one; reaching its threshold ends the game instead of setting
			// go_rope.
			ScoreUpdate.Instance.addScore(StoreAndRetrieve.fruit_row5.Count);
			Debug.Log ("I3:" + StoreAndRetrieve.w_rope + "FCount:" + StoreAndRetrieve.fruit_row5.Count);
			foreach (GameObject obj in StoreAndRetrieve.fruit_row5) {
				Destroy (obj);
			}

			StoreAndRetrieve.Beecount += StoreAndRetrieve.fruit_row5.Count;

			StoreAndRetrieve.fruit_row5.Clear ();
			if (StoreAndRetrieve.Beecount >= rope1count) 
			{
					
				ropes[5].Play("light1");
				Destroy(ropegroup[5]);

				StoreAndRetrieve.w_rope++;

				ropes[5].GetComponentInChildren<EdgeCollider2D>().enabled=false;
				StoreAndRetrieve.nxt=true;
				i++;
				
				gameover=true;
				yield return new WaitForSeconds(0.4f);
				StoreAndRetrieve.fruit_row5.Clear();
				StoreAndRetrieve.Beecount = 0;
				// FinishGame is called only after the 0.4 s pause and the clearing of the tally.
				ScoreUpdate.Instance.FinishGame();
			}
		}
	}
	/// <summary>
	/// Releases the body above ropes[1] and advances the stage counter by one. The guard checks
	/// fall, and only a "Bomb" contact sets fall to true, so repeated calls before a bomb advance
	/// w_rope again each time.
	/// </summary>
	public void RopeFall()
	{
		if (!fall) {			
			// GetComponentInParent starts at the Animator's own object, so the body found may
			// belong to ropes[1] itself or to one of its ancestors. Gravity scale 4 makes it drop.
			ropes[1].GetComponentInParent<Rigidbody2D> ().bodyType = RigidbodyType2D.Dynamic;
			ropes[1].GetComponentInParent<Rigidbody2D> ().gravityScale = 4f;
			StoreAndRetrieve.w_rope++;
			fall = false;
			Debug.Log("RopeFall");
			
		}
	}

}
