using UnityEngine;

/// <summary>
/// The bow. It opens for a shot by clearing StoreAndRetrieve.one_comp: once play has started, and
/// each time sendb asks for the next bee of b, which it sets active and puts on the bow.
/// </summary>
public class BowScript : MonoBehaviour
{
	public bool st_game;
	public int a;
	public GameObject[] b;
	public GameObject bee;
	public bool sendb;

	int next;
	bool opened;

	public static BowScript bow_ins;

	public static BowScript Instance
	{
		get { return bow_ins; }
	}

	void Awake()
	{
		bow_ins = this;
	}

	void Start()
	{
		st_game = true;
	}

	void Update()
	{
		// Runs after every Start of the scene, so StoreAndRetrieve.Start has already closed the bow.
		if (st_game && !opened)
		{
			opened = true;
			StoreAndRetrieve.one_comp = false;
		}
		if (sendb)
		{
			sendb = false;
			next++;
			if (next < b.Length)
			{
				b[next].SetActive(true);
				bee = b[next];
			}
			StoreAndRetrieve.one_comp = false;
		}
	}
}
