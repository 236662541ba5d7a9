/*
 * Moves along the path1 waypoints like RotateEnemy1 and turns the seconds transform by the time of
 * day, but plays mouth and eyeclose animations instead of eye tracking. Awake exposes the instance
 * through rot_ins. Before waypoint 9 it replays mouth from its start on each moving frame; from
 * waypoint 9 on it starts no animation. Past the end it keeps its position when itemf is true or
 * jumps back to path1[0] otherwise, and wayId returns to 0 in both cases.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RotateEnemy2 : MonoBehaviour {

    public float secondsToDegrees;

    public Transform seconds;

    public Transform[] path1;
    public int wayId;
    public float speed;
    private float reachDis = 1.0f;
    public bool go_rope, itemf;
    private float distance;
    private bool comp;
    private int j;
    public Animator eyeBall;
    public Animator eyeLid;
    string s;
    System.TimeSpan timespan;
    public static RotateEnemy2 rot_ins;
    public static RotateEnemy2 Instance
    {
        get { return rot_ins; }
    }
    void Awake()
    {
        rot_ins = this;
    }
    // Use this for initialization
    void Start()
    {
        comp = true;
        s = SceneManager.GetActiveScene().name;
    }

    // Update is called once per frame
    void Update()
    {
        timespan = System.DateTime.Now.TimeOfDay;
        if (BowScript.Instance.st_game && StoreAndRetrieve.stopani)
        {
            seconds.localRotation = Quaternion.Euler(0f, 0f, (float)timespan.TotalSeconds * -secondsToDegrees);

        }
        try
        {
            if (go_rope && BowScript.Instance.st_game && StoreAndRetrieve.stopani)
            {
                // A destroyed waypoint reads as null, so the first live one at or after wayId is
                // stored in j, but only while itemf is false.
                if (path1[wayId] == null)
                {
                    for (int i = wayId; i < path1.Length; i++)
                    {
                        if (path1[i] != null && !itemf)
                        {
                            itemf = false;
                            j = i;
                            distance = Vector3.Distance(path1[j].position, transform.position);
                            comp = true;
                            break;
                        }
                    }
                }
                else
                {
                    distance = Vector3.Distance(path1[wayId].position, transform.position);
                }
                if (comp)
                {
                    if (path1[wayId] == null)
                    {
                        // wayId advances one slot each frame until it lands on a live waypoint.
                        transform.position = Vector3.MoveTowards(transform.position, path1[j].position, Time.deltaTime * speed);
                        wayId++;
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[wayId].position, Time.deltaTime * speed);
                        if (wayId >= 0 && wayId >= 9)
                        {
                        }
                        else
                        {
                            if (wayId == 6)
                            {
                                // eyeLid plays eyeclose only at waypoint 6, restarted from time 0.
                                eyeLid.Play("eyeclose", -1, 0f);
                            }
                            eyeBall.Play("mouth", -1, 0f);
                        }
                    }
                }
                // distance is from before this frame's move, and with the null branch above, wayId
                // can grow by two in one frame.
                if (distance <= reachDis)
                {
                    wayId++;
                }
                if (wayId >= path1.Length)
                {
                    if (itemf&&StoreAndRetrieve.stopani)
                    {
                        eyeLid.Play("eyelid1", -1, 0f);
                        eyeBall.Play("eyeball1");
                        wayId = 0;
                    }
                    else
                    {
                        transform.position = path1[0].position;
                        wayId = 0;
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            // Any exception, for example from an empty path1, is logged, and the step is skipped
            // for this frame.
            Debug.Log(e);
        }
    }
}
