/*
 * Swings, cuts ropes and releases the cage as Pendulum does, but it is gated only by
 * BowScript.Instance.st_game and has no bottom-of-swing window. tot counts every swinging step,
 * and after 2.5 s RopeApple restarts the eye clips and pauses the count for 1.5 s, so the eyes
 * replay about every 4 s while the swing runs. There is no body Animator. When h_lock reaches 0,
 * LockAnim sets det, which drives the fade and the cage move toward c_tobj on each physics step.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Pendulum1 : MonoBehaviour
{
    [SerializeField, Range(0, 360)]
    private float _angle = 90;
    [SerializeField, Range(0, 5)]
    private float speed = 1f;
    private Quaternion _start;
    private Quaternion _end;
    [SerializeField, Range(0, 10)]
    private float _startTime;
    public GameObject cage, cageBall, c_tobj;
    public Animator cagerope;
    public bool rope_c, cagerot;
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
    float tot;
    bool ene;
    public static Pendulum1 pen;
    public static Pendulum1 Instance { get { return pen; } }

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
        // stopani is not checked here, so the swing continues while it is false.
        if (BowScript.Instance.st_game)
        {
            _startTime += Time.deltaTime;
            if (rot == false)
            {
                transform.rotation = Quaternion.Lerp(_start, _end, (Mathf.Sin(_startTime * speed + Mathf.PI / 2) + 1) / 2);
                // tot grows only while ene is true and rot is false.
                if (ene == true)
                {
                    tot += Time.deltaTime;
                    if (tot >= 2.5f)
                    {
                        StartCoroutine(RopeApple());
                    }
                }
            }
            if (_startTime >= 0.15f && det == true)
            {
                // Logs rope_c on every physics step once det is set.
                Debug.Log("Det:" + rope_c);
                if (rope_c)
                {
                    rope.gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                    // Moves 40 units per second toward c_tobj; MoveTowards does not overshoot, so
                    // the cage comes to rest exactly there.
                    cage.transform.position = Vector2.MoveTowards(cage.transform.position, c_tobj.transform.position, Time.deltaTime * 40);
                    cageBall.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
                    cageBall.transform.GetChild(0).gameObject.GetComponentInChildren<SpriteRenderer>().color = new Color32(0, 0, 0, 0);
                    cagerope.Play("ropeblast");
                }
                cage.transform.rotation = Quaternion.Euler(0, 0, 90);
            }
        }
        // This check sits outside the st_game check. Resetting _startTime restarts the swing at
        // the _end pose.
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

        // Keeps z between -180 and 180: a starting z of 120 plus 90 gives 210, which becomes -150.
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
        // Acts in the child's local space and turns -900 degrees per second of frame time.
        circlerop.gameObject.transform.GetChild(0).transform.Translate(-0.25f, 0.16f, 0);
        circlerop.gameObject.transform.GetChild(0).transform.Rotate(Vector3.forward, -50 * Time.deltaTime * 18);
    }

    public void LockAnim()
    {
        // h_lock must start positive, since det is set only when it reaches exactly 0.
        h_lock--;
        circlerop.GetComponent<SpriteRenderer>().sortingOrder = 9;
        circlerop.GetComponentInParent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        circlerop.GetComponentInParent<Rigidbody2D>().gravityScale = 5;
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
        yield return new WaitForSeconds(1.5f);
        ene = true;

    }
   
    public void EnableCol()
    {
        // Each grouprope object needs a PolygonCollider2D component.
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
