/*
 * Swings the object like OrangeTail from FixedUpdate while BowScript.Instance.st_game and
 * StoreAndRetrieve.stopani hold. Near the bottom of the swing it periodically starts RopeApple and
 * StarBody, which play eye and body clips. Outside callers cut ropes through LockAnim; when h_lock
 * reaches 0, det is set and the grouprope objects are destroyed. After that, each physics step
 * fades the rope and cageBall, moves cage toward c_tobj and plays ropeblast. Setting rot stops
 * only the swing, once cagerot is set the swing clock is reset after 3.5 s, and EnableCol and
 * DisableCol switch the PolygonCollider2D on every grouprope object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pendulum : MonoBehaviour
{
    [SerializeField, Range(0, 360)]
    private float _angle = 90;
    [SerializeField, Range(0, 5)]
    private float speed = 1f;
    private Quaternion _start;
    private Quaternion _end;
    [SerializeField, Range(0, 10)]
    private float _startTime;
    public GameObject cage, cageBall,c_tobj;
    public Animator cagerope;
    public bool rope_c,cagerot;
    public Animator bow;//arrow motion
    public GameObject rope, knot;
    public Sprite unlock;//knot open unlock
    public GameObject lockImg;//sprite image
    public bool det;//detached from pendulum 
    public int h_lock;//it is rope count
    public GameObject circlerop;
    public bool rot;
    public GameObject[] grouprope;
    public GameObject enemy, to_shot;
    public Animator[] eye;
    public Animator body;
    float tot;
    /// <summary>
    /// ene is false during RopeApple's 0.7 s pause, so the eye and body clips are not restarted
    /// then.
    /// </summary>
    bool ene;
    public static Pendulum pen;
    public static Pendulum Instance { get { return pen; } }

    private void Awake()
    {
        pen = this;
    }

   
    // Start is called before the first frame update
    void Start()
    {
        _start = PendulumRotation(_angle);
        _end = PendulumRotation(-_angle);
        rope_c = true;
        cagerot = false;
         det = false;
        ene = true;
        
    }

    // Update is called once per frame
    void Update()
    {
    }
    void FixedUpdate()
    {
        if (BowScript.Instance.st_game && StoreAndRetrieve.stopani)
        {
            // Time.deltaTime read inside FixedUpdate gives the fixed step.
            _startTime += Time.deltaTime;
            if (rot == false)
            {
                transform.rotation = Quaternion.Lerp(_start, _end, (Mathf.Sin(_startTime * speed + Mathf.PI / 2) + 1) / 2);
                // The nested checks reduce to -0.075 <= z <= 0.0752 on the quaternion's z
                // component, which is sin(half angle) for a pure z rotation. The window is
                // therefore about 8.6 degrees either side of the rest pose.
                if (transform.localRotation.z >= -0.075)
                    if (transform.localRotation.z <= 0.0753)
                        if (transform.localRotation.z <= 0.0752)
                            if (transform.localRotation.z >= -0.075)
                                if (ene == true)
                                {
                                    // tot is not cleared on leaving the window, so it adds up over
                                    // several passes: with 0.02 s steps, 55 steps in the window
                                    // reach 1.1 s.
                                    tot += Time.deltaTime;
                                    if (tot >= 1.1f)
                                    {
                                        // RopeApple clears ene before its first yield, so these
                                        // two coroutines start only once per 1.1 s of window time.
                                        StartCoroutine(RopeApple());
                                       StartCoroutine(StarBody());
                                    }
                                }
            }
            // Runs every physics step after det is set, so the cage keeps moving at 40 units per
            // second until it reaches c_tobj.
            if (_startTime >= 0.15f && det == true)
            {                  
                if (rope_c)
                {
                    rope.gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                    cage.transform.position = Vector2.MoveTowards(cage.transform.position, c_tobj.transform.position, Time.deltaTime * 40);
                    cageBall.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                    cageBall.transform.GetChild(0).gameObject.GetComponentInChildren<SpriteRenderer>().color = new Color32(0, 0, 0, 0);
                    cagerope.Play("ropeblast");
                }
                cage.transform.rotation = Quaternion.Euler(0, 0, 90);
            }
        }
        // This check runs even when the game flags are off. Resetting _startTime also restarts the
        // swing at the _end pose.
        if (_startTime >= 3.5f && cagerot)
        {
           ResetTimer();

        }
    }
    void ResetTimer()
    {
        rope_c = false;
        _startTime = 0;
        rope_c = true;

    }
    private Quaternion PendulumRotation(float angle)
    {
        Quaternion rotation = transform.rotation;

        float z = rotation.eulerAngles.z + angle;

        if (z > 180)
        {
            z = z - 360;
        }
        if (z < -180)
        {
            z = z + 360;
        }

        rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, z);

        return rotation;
    }
    //Knot rotation
    public void ChangeSprite()
    {
        // Translate and Rotate act in the child's local space. The turn is -900 degrees per second
        // of frame time, so a 0.02 s frame turns it -18 degrees.
        circlerop.gameObject.transform.GetChild(0).transform.Translate(-0.25f, 0.16f, 0);
        circlerop.gameObject.transform.GetChild(0).transform.Rotate(Vector3.forward, -50 * Time.deltaTime * 18);
    }

    public void LockAnim()
    {
        // h_lock must start positive: each call removes one, and det is set only when it lands
        // exactly on 0, for example on the third call from 3.
        h_lock--;
        circlerop.GetComponent<SpriteRenderer>().sortingOrder = 9;
        circlerop.GetComponentInParent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        circlerop.GetComponentInParent<Rigidbody2D>().gravityScale = 5;
        Debug.Log("PenLock:" + h_lock + "Tag" + circlerop.name);
        if (h_lock == 0)
        {
            det = true;
            foreach (GameObject obj in grouprope)
                Destroy(obj);

        }
    }

    IEnumerator RopeApple()
    {
        ene = false;
        tot = 0;
        for (int i = 0; i < eye.Length; i++)
        {
            // Layer -1 with time 0 restarts eye3 from its beginning on every eye.
            eye[i].Play("eye3", -1, 0f);
        }
        yield return new WaitForSeconds(0.7f);
        ene = true;
       
    }
    IEnumerator StarBody()
    {
        // "body" plays first and "body1" replaces it one second later.
        body.Play("body", -1, 0f);
        yield return new WaitForSeconds(1f);
        body.Play("body1", -1, 0f);
        yield return new WaitForSeconds(0.8f);
    }

    public void EnableCol()
    {
        foreach (GameObject obj in grouprope)
        {
            obj.GetComponent<PolygonCollider2D>().enabled = true;
        }
    }
    public void DisableCol()
    {
        foreach (GameObject obj in grouprope)
        {
            obj.GetComponent<PolygonCollider2D>().enabled = false;
        }
    }
}
