/*
 * Runs the cage-opening sequence. A collider tagged "Cage" entering the trigger freezes that
 * cage's cover, plays its smoke, knocks its top off with two impulses, pins its parrot and sets
 * bothit. While bothit is set, Update flies the parrot up toward t_obj. cageCount goes down by one
 * for each opened cage; at zero it raises game over on SceneCtrl and both pendulums. When the last
 * parrot reaches the height limit, the cage is destroyed and ScoreUpdate.FinishGame ends the
 * level.
 */
using UnityEngine;

public class DetectTrigger2 : MonoBehaviour
{
	public GameObject[] ropegroup;
	private int i;
	private int count;
	private int rope0count;
	private int rope1count;
	public bool gameover;
	public bool revmonk;
	private int s;
	private bool broke;

	public GameObject sigleshot;

	public GameObject ss;

	//Cage
	public GameObject[] parrot;
	public GameObject[] cage_cover;
	public GameObject[] cage_top;

	//Stand
	public GameObject[] stand;

	public bool  bothit;
	public GameObject t_obj;

	public Animator[] smoke;
	public Animator web;

	public GameObject stopcol;

	public int h_zombie;
	/// <summary>
	/// Static, so it is shared by every DetectTrigger2. It is 0 for a collider named "cage" and 1
	/// for any other cage, and it selects which parrot Update moves.
	/// </summary>
	static int w_obj;

	[SerializeField]
	int cageCount;

	GameObject del;

	public static DetectTrigger2 det_ins;

	public static DetectTrigger2 Instance
	{
		get 
		{
			return det_ins;
		}
	}

	void Awake()
	{
		det_ins = this; 

	} // End of Awake


	// Use this for initialization
	void Start ()
	{
		gameover = false;
		revmonk = false;
		i = 0;

		count = -1;
		s = 0;
		rope0count = 14;
		rope1count = 12;
		broke = false;
		ss.SetActive (true);

		// Resets StoreAndRetrieve.w_rope only when it is above 5 and StoreAndRetrieve.nxt is set.
		if (StoreAndRetrieve.w_rope > 5 && StoreAndRetrieve.nxt) 
		{
			StoreAndRetrieve.w_rope = 0;
		}
        
	} // End of Start

	// Update is called once per frame
	void Update () {
		
		if (bothit) 
		{
			parrot[w_obj].GetComponentInChildren<Animator>().Play("parrotfly");            
			// Moves at 30 units per second toward t_obj; at 60 fps that is 0.5 units per frame.
			parrot [w_obj].transform.position = Vector3.MoveTowards(parrot [w_obj].transform.position , t_obj.transform.position, Time.deltaTime*30f);
			parrot [w_obj].transform.rotation = Quaternion.Euler (0f, 0f, 0f);

			// The flight ends at y 40. FinishGame is called here only once cageCount is 0, so the
			// level ends after the last parrot has flown off, not when its cage was hit.
			if (parrot [w_obj].transform.position.y >= 40f && bothit) 
			{
				Destroy (del);
				bothit = false;
				if (cageCount == 0) 
				{
					ScoreUpdate.Instance.FinishGame ();
				}
			}
		} //End of Both Hit
        
	} // End of Update

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag.Equals("Cage"))
		{
			s++;

			if(other.name.Equals("cage"))
			{
				w_obj = 0;
			}
			else
			{
				w_obj = 1;
			}


			cage_cover[w_obj].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

			// Relies on the cage's child order: child 0 is the top, child 3 holds the smoke
			// Animator and child 4 is the parrot.
			smoke[w_obj] = other.gameObject.transform.GetChild (3).
				GetComponent<Animator>();
			
			smoke[w_obj].Play("smoke");

			cage_top [w_obj] = other.gameObject.transform.GetChild (0).gameObject;
			cage_top [w_obj].GetComponent<Rigidbody2D> ().isKinematic = false;
			cage_top [w_obj].GetComponent<Rigidbody2D> ().AddForce (Vector3.up*5.5f, ForceMode2D.Impulse);
			cage_top [w_obj].GetComponent<Rigidbody2D> ().AddForce (Vector3.left*3.5f, ForceMode2D.Impulse);

			parrot [w_obj] = other.gameObject.transform.GetChild (4).gameObject;
			parrot [w_obj].GetComponent<Rigidbody2D> ().bodyType = RigidbodyType2D.Static;


			bothit = true;

			string ota = other.name;

			cageCount--;
			// An opened cage counts once: its trigger is off until the cage is destroyed.
			other.enabled = false;

			// del and w_obj describe one cage at a time; a second cage hit before the first parrot
			// reaches y 40 replaces both.
			del = other.gameObject.transform.parent.gameObject;

			if (cageCount== 0) 
			{
				SceneCtrl.Instance.gameover = true;
				Pendulum.Instance.cagerot = true;
				Pendulum1.Instance.cagerot = true;
			}
		}

	}

} // End of DetectTrigger2 Class
