/*
 * Drives a parrot that flies along path1, bites the fruit it touches and drops a projectile on a
 * target, which ends the game. Start saves the path into ways and picks a random start index whose
 * waypoint also places the projectile; RepeatParrot restores that copy for another run. Update
 * moves the projectile while shot is set. It also moves the parrot toward the current waypoint,
 * replacing the next slot with outsc after each arrival. The static hite, set when the parrot
 * touches Bee, stops both motions and makes the parrot fall.
 */
using System.Collections;
using UnityEngine;

public class SecondMoveScript : MonoBehaviour
{
	public Transform[] path1 = new Transform[80];
	public AnimCtrl pathfollow;
	public int wayId;
	public float speed;
	public string pathname;

	public Animator ins;
	public Transform outsc;
	public GameObject[] bombs;
	public float timeLeft;

	bool itemf;
	private bool comp;
	bool en_bit;
	public bool go_rope;

	float reachDis = 1.0f;
	GameObject fruit;
	float distance;
	public bool shot;
	public int w_fruit;
	public static bool hite;
	public GameObject to_shot;
	public GameObject pshit;
	public GameObject childObj;
	private int j;
	Transform[] ways;
	public bool phit;
	public float tot;
	public static SecondMoveScript mov_ins;
	void Awake()
	{
		mov_ins = this;
	}
	public static SecondMoveScript Instance
	{
		get { return mov_ins; }
	}
    // Use this for initialization
    void Start ()
	{
		ways = (Transform[])path1.Clone ();
		// Integer Random.Range excludes its maximum, so the start index is 1 to 12; w_fruit
		// records it.
		wayId = Random.Range (1, 13);
		w_fruit = wayId;
		
		pshit.transform.position = path1 [wayId].transform.position;
		StoreAndRetrieve.zom = true;
		en_bit = true;
		comp = true;
		itemf = true;
		phit = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if (	shot&&!hite)
		{
			pshit.GetComponent<Animator> ().Play ("parrotshit");
			pshit.transform.position = Vector3.MoveTowards (pshit.transform.position, to_shot.transform.position, Time.deltaTime * 50);
			// The exact equality check works because MoveTowards lands on the target once the step
			// covers the rest. GoZombie then ends the game after a delay unless hite is set.
			if (pshit.transform.position == to_shot.transform.position) {
				StartCoroutine (GoZombie ());
				UnityEngine.Debug.Log ("W_Fruit:" + w_fruit);
				shot = false;
			}
		}
		timeLeft = timeLeft + Time.deltaTime;
		try {
			if (go_rope&&!hite) {
				// This loop has no break; itemf is cleared on the first hit, so j keeps the first
				// non-null index. Only Start sets itemf again.
				if (path1 [wayId] == null) {
					for (int i = wayId; i < path1.Length; i++) {

						if (path1 [i] != null && itemf) {
							itemf = false;
							j = i;
							distance = Vector3.Distance (path1 [j].position, transform.position);
							comp = true;
						}
					}
				} else {
					distance = Vector3.Distance (path1 [wayId].position, transform.position);
				}

				// Motion is gated by en_bit or comp. Both are cleared on arrival, and PlayBite
				// restores en_bit, so the parrot stays put while biting.
				if (en_bit || comp) {
					if (path1 [wayId] == null) {
						StartCoroutine(PlayBite());
						transform.position = Vector3.MoveTowards (transform.position, path1 [j].position, Time.deltaTime * speed);
						wayId++;
						path1 [wayId] = outsc;

					} else {
						transform.position = Vector3.MoveTowards (transform.position, path1 [wayId].position, Time.deltaTime * speed);
					}
					ins.Play ("parrotfly");
				}

				// On arrival, stop, start the bite and send the next leg to outsc by overwriting
				// the next slot.
				if (distance <= reachDis) {
					en_bit = false;
					comp = false;
					StartCoroutine (PlayBite ());
					wayId++;
					path1 [wayId] = outsc;
				}
				if (wayId >= path1.Length) {
					wayId = 0;
				}
			}
		} catch (System.Exception er) {
			// If writing the next slot runs past the end of path1, control lands here and go_rope
			// is cleared, which ends the flight.
			UnityEngine.Debug.Log (er);
			go_rope = false;
		}
	}

	IEnumerator PlayBite ()
	{
		
		// Does nothing unless OnTriggerEnter2D has recorded a Bullet-tagged object; after the bite
		// it arms the projectile.
		if (fruit != null) {
			ins.Play ("parrotbite");
			yield return new WaitForSeconds (0.5f);
			pshit.SetActive (true);
			shot = true;
			// The fruit may be destroyed during the wait; then only flight resumes and biting is
			// allowed again.
			if (fruit == null) {
				ins.Play ("parrotfly");
				yield return new WaitForSeconds (0.2f);
                en_bit = true;

            } else {
				string s = fruit.GetComponentInChildren<Animator> ().name;
				fruit.GetComponentInChildren<Animator> ().Play (s);
				// The sprite is made transparent while its child animation plays. After one second
				// the object is destroyed and both colliders are disabled, so no further hits
				// register.
				fruit.gameObject.GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, 0);
				yield return new WaitForSeconds (1f);
				phit=true;
				Destroy (fruit);
				ins.Play ("parrotfly");
				childObj.GetComponentInChildren<PolygonCollider2D> ().enabled = false;
				transform.GetComponent<PolygonCollider2D> ().enabled = false;
				en_bit = true;
            }
		}
	}

    void OnTriggerEnter2D(Collider2D other)
    {
		UnityEngine.Debug.Log ("Other:" + other);

		// Touching Bee stops everything: hite blocks motion in Update and in GoZombie, and the
		// body becomes dynamic with gravity so the parrot falls.
		if(other.name.Equals("Bee"))
		{
			UnityEngine.Debug.Log ("Other:" + other);
			shot = false;
			hite = true;
			pshit.SetActive (false);
			ins.Play ("parrotfly");
			ins.GetComponentInParent <Rigidbody2D> ().bodyType=RigidbodyType2D.Dynamic;
			ins.GetComponentInParent <Rigidbody2D> ().velocity=new Vector2(0, 0);
			ins.GetComponentInParent <Rigidbody2D> ().gravityScale=3;
		}
		// Only objects tagged Bullet and not Rope become the fruit for the next bite.
		if (other.tag != "Rope") 
		{
			if (other.tag.Equals ("Bullet")) {
				fruit = other.gameObject;
			}
		}
    }

    public void ZombieFly()
    {
        ins.Play("zombiefly1");

        StartCoroutine(GoZombie());
    }

    IEnumerator GoZombie()
    {
		if (!hite) {
			yield return new WaitForSeconds (0.7f);

			ScoreUpdate.Instance.FinishGame ();
		}
    }
	public void RepeatParrot()
	{
		// Restores the path saved in Start, because arrivals overwrite slots with outsc; this time
		// the start index is 1 to 10.
		ways.CopyTo (path1, 0);
		wayId = Random.Range (1, 11);
		w_fruit = wayId;

		pshit.transform.position = path1 [wayId].transform.position;
		go_rope = true;
		hite = false;
	}
}
