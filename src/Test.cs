/*
 * Breaks a chain of GameObjects at the link a trigger touches. OnTriggerEnter2D finds the touched
 * link's index by name and stores it in the static slot chosen by the armed flag rr, ll or cc.
 * Later, an Update with right, left or center set hides that link, rotates its two neighbours and
 * clears the flag. The static fields are shared by all instances, and tes keeps the first instance
 * to wake.
 */
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour
{
	public List<GameObject> chainset = new List<GameObject>();
	public bool right;
	public bool left;
	public bool center;
	int f;
	public bool rr;
	public bool ll;
	public bool cc;
	static int r;
	static int l;
	static int c;
	public static Test tes;
	public static Test Instance
	{
		get { return tes; }
	}
	void Awake()
	{
		if(tes == null)
			tes = this;
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (right) {
			UnityEngine.Debug.Log ("ID:"+r+chainset [r].name);
			// r must be between 1 and Count-2, since both neighbours are indexed; the fixed angles
			// on r±1 open the chain.
			chainset [r].SetActive (false);
			chainset [r + 1].transform.rotation = Quaternion.Euler (0, 0, -150f);
			chainset [r - 1].transform.rotation = Quaternion.Euler (0, 0, -85f);
			right = false;
		}
		if (left) {
			UnityEngine.Debug.Log ("ID:"+l+chainset [l].name);
			// This branch uses StoreAndRetrieve.w_id, not l. It tilts the neighbours 20 degrees
			// from their current angles; for example, z values of 30 on the next link and 10 on
			// the previous become 10 and 30.
			chainset [StoreAndRetrieve.w_id].SetActive (false);
			chainset [StoreAndRetrieve.w_id + 1].transform.rotation = Quaternion.Euler (0, 0, chainset [StoreAndRetrieve.w_id + 1].transform.rotation.eulerAngles.z - 20);
			chainset [StoreAndRetrieve.w_id - 1].transform.rotation = Quaternion.Euler (0, 0, chainset [StoreAndRetrieve.w_id - 1].transform.rotation.eulerAngles.z + 20);
			left = false;
		}
		if (center) {
			UnityEngine.Debug.Log ("C:"+c);
			// The index is copied into w_id first, so a later left break acts on the same link.
			StoreAndRetrieve.w_id = c;
			chainset [StoreAndRetrieve.w_id].SetActive (false);
			chainset [StoreAndRetrieve.w_id + 1].transform.rotation = Quaternion.Euler (0, 0, chainset [StoreAndRetrieve.w_id + 1].transform.rotation.eulerAngles.z - 20);
			chainset [StoreAndRetrieve.w_id - 1].transform.rotation = Quaternion.Euler (0, 0, chainset [StoreAndRetrieve.w_id - 1].transform.rotation.eulerAngles.z + 20);
			center = false;
		}
	}

    void OnTriggerEnter2D(Collider2D other)
    {
		// If several links share a name, the first match wins, because each flag is cleared on its
		// match.
		for (f = 0; f < chainset.Count; f++) {


			if (chainset [f].name.Equals (other.gameObject.name)&&rr) {
				r = f;
				UnityEngine.Debug.Log ("FFF:" + f+"RR:"+r);
				rr = false;
			}
			if (chainset [f].name.Equals (other.gameObject.name)&&ll) {
				StoreAndRetrieve.w_id = f;
				UnityEngine.Debug.Log ("FFF:" + f+"LL:"+l);
				ll = false;
			}
			if (chainset [f].name.Equals (other.gameObject.name)&&cc) {
				c = f;
				UnityEngine.Debug.Log ("CCC:" + f+"cc:"+c);
				cc = false;
			}
		}
    }
}
