/*
 * Moves this object along the path1 waypoints while go_rope, BowScript.Instance.st_game and
 * StoreAndRetrieve.stopani are all true, turns the seconds transform by the time of day, and picks
 * eye animations from the current waypoint index. Past the last waypoint it either starts
 * RotateEnemy1 by setting its go_rope (when itemf is true) or jumps back to path1[0]. In Level5,
 * Level11 and Level12, Update clears itemf when it starts PlayEye, and PlayEye sets it back to
 * true when its sequence ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RotateEnemy : MonoBehaviour {

    public float secondsToDegrees;

    public Transform seconds;

    public Transform[] path1;
    public int wayId;
    public float speed;
    private float reachDis = 1.0f;
    public bool go_rope,itemf;
    private float distance;
    private bool comp;
    private int j;
    public Animator eyeBall;
    public Animator eyeLid;
    string s;
    /// <summary>
    /// interval is never reset, so once it passes 1 second, any frame that finds itemf true starts
    /// PlayEye again at once.
    /// </summary>
    float interval = 0;
    public Animator[] eye,eyert;
    System.TimeSpan timespan;
	// Use this for initialization
	void Start () {
        comp = true;
        s = SceneManager.GetActiveScene().name;
    }
	
	// Update is called once per frame
	void Update () {
        timespan = System.DateTime.Now.TimeOfDay;
        if (s == "Level5"||s=="Level12"||s=="Level11")
        {
            if (itemf)
            {
                interval += Time.deltaTime;
                if (interval > 1.0f)
                {
                    StartCoroutine(PlayEye());
                    itemf = false;
                }
            }

        }
        if (BowScript.Instance.st_game && StoreAndRetrieve.stopani)
        {
            // The angle is seconds since midnight times -secondsToDegrees; for example, with 6 at
            // 00:01:00 the angle is 60 × -6 = -360 degrees.
            seconds.localRotation = Quaternion.Euler(0f, 0f, (float)timespan.TotalSeconds * -secondsToDegrees);

        }
        // An empty path1 makes path1[wayId] throw; the exception is logged and the rest of this
        // frame's step is skipped.
        try
        {
            if (go_rope && BowScript.Instance.st_game && StoreAndRetrieve.stopani)
            {
                // A destroyed waypoint compares equal to null, so the loop searches forward for
                // the first live one and stores it in j, but only while itemf is false. If none is
                // found, j and distance keep last frame's values.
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
                    // Steps toward path1[j] and advances wayId one slot per frame until wayId
                    // reaches a live entry. For example, if waypoint 3 is destroyed and j is 4,
                    // this frame moves toward waypoint 4 and sets wayId to 4.
                    if (path1[wayId] == null)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[j].position, Time.deltaTime * speed);
                        wayId++;
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path1[wayId].position, Time.deltaTime * speed);
                        if (s.Equals("Level9")||s.Equals("Level11"))
                        {
                            StartCoroutine(PlayPinkEye());
                        }
                        if (wayId >= 0 && wayId >= 8)
                        {

                            eyeBall.Play("eyeball1");

                        }
                        else
                        {
                            if (wayId == 6)
                            {
                                eyeLid.Play("eyelid1", -1, 0f);
                            }
                            eyeBall.Play("eyeball");
                        }
                    }
                }
                // distance was measured before this frame's move, and together with the null
                // branch above, wayId can advance twice in one frame.
                if (distance <= reachDis)
                {
                    wayId++;
                }
                if (wayId >= path1.Length)
                {
                    // This hand-off keeps the current position; only the other branch teleports
                    // the object to the first waypoint.
                    if (itemf&&StoreAndRetrieve.stopani)
                    {
                        eyeLid.Play("eyelid", -1, 0f);
                        eyeBall.Play("eyeball1", -1, 0f);
                        eye[0].Play("eyelid1 0", -1, 0f);
                        RotateEnemy1.Instance.go_rope = true;
                        wayId = 0;
                    }
                    else
                    {
                        wayId = 0;
                    transform.position = path1[0].position;
                    }
                }
            }
        }
        catch(System.Exception e)
        {
            Debug.Log(e);
        }
    }

    /// <summary>
    /// If stopani is false the coroutine ends at once and itemf stays false. Level11 and Level12
    /// wait 0.5 + 1 = 1.5 s before setting itemf again; other levels play eyeball, eyelid1 and
    /// eyeball1 over 1.2 + 1 + 1.9 = 4.1 s.
    /// </summary>
    IEnumerator PlayEye()
    {
        if (StoreAndRetrieve.stopani)
        {
            if (s.Equals("Level12")||s.Equals("Level11"))
            {
                yield return new WaitForSeconds(0.5f);
                eyeLid.Play("eyelid1", -1, 0f);
                yield return new WaitForSeconds(1f);
                itemf = true;
            }
            else
            {
                eyeBall.Play("eyeball", -1, 0f);
                yield return new WaitForSeconds(1.2f);
                eyeLid.Play("eyelid1", -1, 0f);
                yield return new WaitForSeconds(1f);
                eyeBall.Play("eyeball1", -1, 0f);
                yield return new WaitForSeconds(1.9f);
                itemf = true;
            }

        }
    }
    /// <summary>
    /// wayId is read after the 0.5 s wait, not when the coroutine starts. eyert is indexed with
    /// eye's index, so it needs at least as many entries. Waypoints 4 and 15 close both eyes, 5 to
    /// 14 play the right eyeball, and all others play the left.
    /// </summary>
    IEnumerator PlayPinkEye()
    {
        if (StoreAndRetrieve.stopani)
        {
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < eye.Length; i++)
            {
                if (wayId == 15||wayId==4)
                {
                    eye[i].Play("eyeclose", -1, 0f);
                    eyert[i].Play("eyecloseright", -1, 0f);
                }
                else if (wayId >= 5 && wayId <= 14)
                {
                    eyert[i].Play("righteyeball");
                }
                else
                {
                    eye[i].Play("lefteyeball");
                }
            }
        }
    }
}
