/*
 * Deflects objects that enter the knot's trigger, except those tagged "Zombie" or "Cage", and
 * marks StoreAndRetrieve.zom. On every third such hit the object is instead thrown down-left with
 * more gravity and mass. Anything that physically collides with the knot is sent straight down.
 */
using UnityEngine;

public class KnotDetection : MonoBehaviour
{
	
	public bool knothit;

	/// <summary>
	/// Static, so hits on all knots add to one shared count.
	/// </summary>
	static int hitCount;

	public static KnotDetection knt = null;

	public static KnotDetection Instance
	{
		get
		{
			return knt;
		}
	}

	void Awake()
	{
		knt = this;
	} 

	// Use this for initialization
	void Start ()
	{
		knothit = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		
		if(other.gameObject.tag != "Zombie" && other.gameObject.tag != "Cage")
		{
			hitCount++;

			StoreAndRetrieve.zom = true;

			if(other.gameObject.transform.position.x == 0)
			{
				other.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2(-15f,-55f);
			}

			// The velocity is built from the knot's own position plus or minus 30, not from a
			// direction. A knot at (2, 5) and an object at x 0.5 give a velocity of (-28, 5).
			if(other.gameObject.transform.position.x < 1)
			{
				other.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2(this.gameObject.transform.position.x - 30, this.gameObject.transform.position.y);
			}
			else
			{
				other.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2(this.gameObject.transform.position.x + 30 , this.gameObject.transform.position.y);
			}

			// The third counted hit overrides the sideways push and restarts the count at 0.
			if (hitCount >= 3)
			{
				other.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2(-55f, -75f);
				other.gameObject.GetComponent<Rigidbody2D> ().gravityScale = 4f;
				other.gameObject.GetComponent<Rigidbody2D> ().mass = 2f;
				hitCount = 0;
			}
		}

	}

	void OnCollisionEnter2D(Collision2D other)
	{
		Debug.Log ("Knot:" + other.gameObject.tag);
		other.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2(0, -75.5f);
	}
}
