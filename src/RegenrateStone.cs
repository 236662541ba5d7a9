/*
 * Acts as a catch zone: it destroys every object that enters its trigger and then reacts to what
 * it was. A stone or "Power" object sets one_comp and asks BowScript to send the next one.
 * "PowerBee" also adds a normal bee and flags a button animation, "Leaf" raises game over and
 * "Zombie" objects are deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class RegenrateStone : MonoBehaviour {

	public GameObject re_stone;

	public GameObject prefabs;

	public Vector2 stone_pos;

	GameObject spawn;

	public Text count;

	public int tot_bee;

	public GameObject[] parrot;

	public Transform[] parrotPos;


	public static RegenrateStone re_ins = null;

	public static RegenrateStone Instance
	{
		get
		{
			if (re_ins == null)
			{
				re_ins = FindObjectOfType(typeof(RegenrateStone)) as RegenrateStone;
			}
			return re_ins;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Overrides any inspector value for stone_pos when the object starts.
		stone_pos = new Vector2(0 , -17.68f);
	}
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Debug.Log("Other:"+BowScript.Instance.a);
		// Destroy takes effect at the end of the frame, so the checks below can still read the
		// object's tag and name.
		Destroy (other.gameObject);

		if (other.gameObject.tag.Equals ("Stone") || other.gameObject.tag.Equals ("Power")) 
		{
			Destroy (other.gameObject);

			spawn = other.gameObject;
			// one_comp being true also stops LetterShoot from handling the slingshot.
			StoreAndRetrieve.one_comp = true;
			BowScript.Instance.sendb = true;

		}
		if (other.gameObject.name.Equals ("PowerBee")) {
			Destroy (other.gameObject);
			spawn = other.gameObject;
			StoreAndRetrieve.one_comp = true;
			TimerControl.Instance.addNormalbee ();
			SideCollider.Instance.btnainm = true;

		} 

		if (other.gameObject.tag.Equals ("Leaf")) 
		{
			SceneCtrl.Instance.gameover = true;
		} 
            
        if (other.gameObject.tag.Equals ("Zombie"))
        {
            other.gameObject.SetActive(false);
        }

	} // End of Trigger
}
