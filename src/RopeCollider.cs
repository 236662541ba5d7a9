/*
 * Stops objects that enter the rope's trigger by zeroing their velocity, except "zomb_insects1_0"
 * and objects tagged "Zombie" or "Wall". When the object is named "Bee", it also sets touched and
 * makes BowScript's bee fall faster with its downward flight animation. The bee is read from
 * BowScript.Instance, so that instance must exist by Awake.
 */
using UnityEngine;

public class RopeCollider : MonoBehaviour {

	public GameObject stone;

	public bool touched;

	public PolygonCollider2D[] fruitscol;
	public float interval_t;
	public float total_t;

	public static RopeCollider rop_ins;

	public static RopeCollider Instance
	{
		get
		{
			return rop_ins;
		}
	}

	void Awake()
	{
		rop_ins = this;

		// The fruit colliders start disabled.
		foreach (PolygonCollider2D c in fruitscol) 
		{
			c.enabled = false;
			stone = BowScript.Instance.bee;
		}


	}// End of Awake


	// Use this for initialization
	void Start () 
	{
		transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0f , 0f);
		stone = BowScript.Instance.bee;
	} // End of Start

	// Update is called once per frame
	void Update () 
	{
	} // End of Update

	void OnTriggerEnter2D(Collider2D other)
	{
		string ota = other.gameObject.name;

		// Read again on every hit so the bee BowScript currently holds is used.
		stone = BowScript.Instance.bee;


		if (other.gameObject.name != "zomb_insects1_0" 
			&&  other.gameObject.tag != "Zombie" 
			&& other.gameObject.tag != "Wall" )
		{
			// The entering object must have a Rigidbody2D.
			other.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);

			if (other.name.Equals ("Bee")) 
			{
				Rigidbody2D rb = stone.GetComponent<Rigidbody2D> ();
				rb.gravityScale = 6f;
				touched = true;
				stone.GetComponent<Animator> ().Play ("newdownfly");
			}
			
		}
	}

} // End of RopeCollider
