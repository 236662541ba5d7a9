/*
 * Moves an object along the waypoint array path1 while go_rope is set, the game is running and
 * animation is enabled. It also turns the seconds transform from the wall-clock time of day. Each
 * Update aims at path1[wayId], or at the next non-null slot when that entry is null, steps toward
 * it at speed, and advances wayId once within reachDis. Two scene names get special index jumps.
 * rot_ins holds the last instance to wake, and any exception in the movement block is logged
 * instead of thrown.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RotateEnemy3 : MonoBehaviour
{
	public float secondsToDegrees;
	public Transform seconds;
	public Transform[] path1;
	public int wayId;
	public float speed;

	public bool go_rope;
	public bool itemf;

	float distance;
	private bool comp;
	private int j;
	public Animator eyeBall;
    public Animator eyeLid;
    private string s;

	float reachDis = 1.0f;
	private TimeSpan timespan;
	public static RotateEnemy3 rot_ins;
	void Awake()
	{
		rot_ins = this;
	}
	public static RotateEnemy3 Instance
	{
		get { return rot_ins;}
	}


    // Use this for initialization
    void Start ()
	{
		comp = true;
        s = SceneManager.GetActiveScene().name;
    }
    void Update()
	{

		timespan = DateTime.Now.TimeOfDay;
		if (BowScript.Instance.st_game&& StoreAndRetrieve.stopani)
		{
			// The angle comes from seconds since midnight, so it shows clock time, not time since
			// start; for example, 90 s with secondsToDegrees 6 gives -540 degrees.
			seconds.localRotation=Quaternion.Euler(0, 0, (float)(timespan.TotalSeconds )* -this.secondsToDegrees);
		}
		try {
			if (go_rope && BowScript.Instance.st_game && StoreAndRetrieve.stopani) {
				// For a null slot, scan forward for the first non-null waypoint and aim at it
				// through j.
				if (path1 [wayId] == null) {
					for (int i = wayId; i < path1.Length; i++) {

						if (path1 [i] != null && !itemf) {
						
							itemf = false;
							j = i;
							distance = Vector3.Distance (path1 [j].position, transform.position);
							comp = true;
							break;
						}
					}
				} else {
					distance = Vector3.Distance (path1 [wayId].position, transform.position);
				}

				if (comp) {
					if (path1 [wayId] == null) {
						// Moves toward the substitute waypoint j while wayId steps past the null
						// slot, one slot per frame.
						transform.position = Vector3.MoveTowards (transform.position, path1 [j].position, Time.deltaTime * speed);
						wayId++;

					} else {
						
						transform.position = Vector3.MoveTowards (transform.position, path1 [wayId].position, Time.deltaTime * speed);
					}
				}

				// Arriving within 1 unit advances the index. In Level24, Fly (2) at index 11 jumps
				// to 33 and Fly (3) at 34 jumps back to 11, which links the two loops.
				if (distance <= reachDis) {
                    if (s.Equals("Level24"))
                    {
                        if (transform.name.Equals("Fly (2)") && wayId == 11)
                        {
                            wayId = 33;
                        }
                        else if (transform.name.Equals("Fly (3)") && wayId == 34)
                        {
                            wayId = 11;
                        }
                        else
                        {
                            wayId++;
                        }
                    }
                    else
                    {
                        wayId++;
                    }
				}
				// Running past the end restarts at 0. In St2Level11 every object other than Fly
				// (2) restarts at 11 instead.
				if (wayId >= path1.Length) {
                    if (s.Equals("St2Level11"))
                    {
                        if (transform.name.Equals("Fly (2)"))
                        {
                            wayId = 0;
                        }
                        else
                        {
                            wayId = 11;
                        }
                    }
                    else
                    {
                        wayId = 0;
                    }



                }
			}

		} catch (Exception er) {
			UnityEngine.Debug.Log (er);
		}
	}

}
