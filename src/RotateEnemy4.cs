/*
 * Moves an object along the waypoint array path1 while go_rope is set, the game is running and
 * animation is enabled, and turns the seconds transform from the wall-clock time of day. Each
 * Update aims at path1[wayId], or at the next non-null slot if it is null, steps toward it at
 * speed, and advances wayId once within reachDis. Past the end it wraps to index 0. With set_p it
 * also snaps onto path1[0], so the loop restarts at once. rot_ins holds the last instance to wake.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RotateEnemy4 : MonoBehaviour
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
    private string s;

	float reachDis = 1.0f;
	private TimeSpan timespan;
	public static RotateEnemy4 rot_ins;
    public bool set_p;
	void Awake()
	{
		rot_ins = this;
	}
	public static RotateEnemy4 Instance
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
		if (BowScript.Instance.st_game && StoreAndRetrieve.stopani)
		{
			seconds.localRotation=Quaternion.Euler(0, 0, (float)(timespan.TotalSeconds )* -this.secondsToDegrees);
		}
		try {
			if (go_rope && BowScript.Instance.st_game && StoreAndRetrieve.stopani) {
				// A null slot is bridged by aiming at the next non-null waypoint j while wayId
				// advances each frame.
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
						transform.position = Vector3.MoveTowards (transform.position, path1 [j].position, Time.deltaTime * speed);
						wayId++;

					} else {
						
						transform.position = Vector3.MoveTowards (transform.position, path1 [wayId].position, Time.deltaTime * speed);
					}
				}

				if (distance <= reachDis) {
					wayId++;
				}
                if (wayId >= path1.Length)
                {
                        if (!set_p)
                        {
                            wayId = 0;
                        }
                        else
                        {
                            wayId = 0;
                            transform.position = path1[0].position;
                        }
                }
			}

		} catch (Exception er) {
			// An exception, such as an index past the array, is only logged; that frame's movement
			// stops and the next frame tries again.
			UnityEngine.Debug.Log (er);
		}
	}


}
