/*
 * Cycles ropes. createNewRope spawns a rope from prefrope under parentGameObject and starts the
 * sequence. Update then slides nextrope[3] to where nextrope[2] is, then nextrope[2] to
 * nextrope[1], then nextrope[1] to nextrope[0], each at 3.5 units per second. When the last leg
 * ends, the old nextrope[0] is destroyed and the new rope takes its slot. nextrope needs at least
 * four entries.
 */
using UnityEngine;

public class NextRope : MonoBehaviour {

	public Transform[] nextrope;

	public bool ropenext;

	GameObject newrope;
	public GameObject prefrope;

	Transform startMarker;
	Transform endMarker;
	float startTime;
	int currentStartPoint;
	float journeyLength;

	public GameObject newIns;
	public Transform parentGameObject;

	public GameObject ropes;



	public static NextRope rope_ins;

	public static NextRope Instance
	{
		get
		{
			return rope_ins;
		}
	}

	void Awake()
	{
		rope_ins = this;
	} 
	// Use this for initialization
	void Start () 
	{
		// Starts at 3, so the first leg moves nextrope[3] toward nextrope[2].
		currentStartPoint = 3;
	}


	// Update is called once per frame
	void Update () 
	{
		if (ropenext == true)
		{
			Debug.Log ("Curup:" + currentStartPoint + "E:" + endMarker.position);
			float distCovered = (Time.time - startTime) * 3.5f;
			// With a leg length of 7, one second gives 3.5 units covered and a fraction of 0.5.
			// Lerp clamps values above 1, so the rope stops at the target.
			float fracJourney = distCovered / journeyLength;
			nextrope [currentStartPoint].position = Vector3.Lerp (startMarker.position, endMarker.position, fracJourney);


			// On the frame the leg from index 1 finishes, the count drops to 0 here. The next
			// check then also passes on that frame and ends the sequence, so there are three legs
			// in all.
			if (fracJourney >= 1 && currentStartPoint - 1 >= 0) 
			{
				currentStartPoint--;
				SetPoints ();
			}

			if (fracJourney >= 1 && (currentStartPoint - 1 < 0)) 
			{
				Debug.Log ("Cur:" + currentStartPoint);
				ropenext = false;
				currentStartPoint = 3;
				Destroy (nextrope[0].gameObject);
				nextrope [0] = newrope.transform;
			}

		}

	}

	void SetPoints()
	{
		// Guards the index so that currentStartPoint - 1 is never negative.
		if (currentStartPoint > 0 )
		{
			startMarker = nextrope[currentStartPoint];
			endMarker = nextrope[currentStartPoint-1];
			startTime = Time.time;
			journeyLength = Vector3.Distance (startMarker.position, endMarker.position);
		}
	}

	public void createNewRope()
	{
		// The new rope is not put into nextrope until the sequence has finished.
		newrope = Instantiate(prefrope, newIns.transform.position, Quaternion.identity);
		newrope.transform.parent = parentGameObject;
		SetPoints();
		ropenext = true;
	}
	 
}
