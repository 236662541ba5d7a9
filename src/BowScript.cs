using UnityEngine;

/// <summary>
/// The bow. It opens for a shot by clearing StoreAndRetrieve.one_comp: once play has started, each
/// time sendb asks for the next ordinary bee of b, and when the extra-life bee b[5] is turned on.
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
			// b[5] is kept for the extra life.
			if (next == 5)
				next++;
			if (next < b.Length)
			{
				b[next].SetActive(true);
				PutOnBow(b[next]);
			}
			StoreAndRetrieve.one_comp = false;
		}
		// ScoreUpdate.SuccesAddLife turns the extra-life bee on; it takes the place of the bee on the bow.
		if (b.Length > 5 && b[5] && b[5].activeSelf && bee != b[5])
		{
			if (bee)
				bee.SetActive(false);
			PutOnBow(b[5]);
			StoreAndRetrieve.one_comp = false;
		}
	}

	/// <summary>Makes newBee the bee on the bow and shows its bands, which LetterShoot hid when the last bee flew.</summary>
	void PutOnBow(GameObject newBee)
	{
		bee = newBee;
		LetterShoot shoot = newBee.GetComponent<LetterShoot>();
		shoot.leftline.enabled = true;
		shoot.rightline.enabled = true;
	}
}
