/*
 * Runs a timed cage release. Once DetectCollision1 reports cageHit, a timer accumulates. After 1.5
 * seconds, with det set, the cage turns to 90 degrees; if rope_c is also set, the cage flies
 * toward c_tobj, the rope and ball sprites fade and the rope animation plays. LockAnim counts
 * h_lock down, dropping a rope piece each time, and sets det and rope_c at zero. With cagerot, the
 * timer and cageHit reset at 3.5 seconds. spen holds the last instance to wake.
 */
using UnityEngine;

public class SecondPendulum : MonoBehaviour
{
    private Quaternion _start;
    private Quaternion _end;
    [SerializeField, Range(0, 360)]
    private float _angle = 90;
    [SerializeField, Range(0, 5)]
    private float speed = 1f;
    [SerializeField, Range(0, 10)]
    private float _startTime;

	public GameObject cage;
	public GameObject cageBall;
	public GameObject c_tobj;
	public Animator cagerope;
	public bool rope_c;
	public bool cagerot;
	public Animator bow;
	public GameObject rope;
	public Sprite unlock;
	public GameObject lockImg;
	public GameObject knot;
	public bool det;
	public int h_lock;
	public GameObject circlerop;
    public static SecondPendulum spen;
    void Awake()
    {
        spen = this;
    }
    public static SecondPendulum Instance
	{
		get { return spen; }
	}

    // Use this for initialization
    void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		if (DetectCollision1.Instance.cageHit)
		{
				_startTime = _startTime + Time.deltaTime;
				UnityEngine.Debug.Log ("rope:" + rope_c+det);
				// Because of det, nothing happens until LockAnim has brought h_lock to zero.
				if (_startTime >= 1.5f&&det) {
					UnityEngine.Debug.Log ("rope:" + rope_c);
					if (rope_c) {
						rope.gameObject.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 0);
						cage.transform.position = Vector2.MoveTowards (cage.transform.position, c_tobj.transform.position, Time.deltaTime * 40);
						cageBall.GetComponent<SpriteRenderer>().color=new Color32 (255,255,255,0);
						cageBall.transform.GetChild (0).gameObject.GetComponentInChildren<SpriteRenderer>().color=new Color32 (0, 0, 0, 0);
						cagerope.Play ("ropeblast");
					}
					cage.transform.rotation = Quaternion.Euler (0, 0, 90);
				}
		}
		// ResetTimer clears cageHit, which stops the timer from growing, and zeroes it; without
		// cagerot the timer keeps its value.
		if (_startTime >= 3.5f&&cagerot)
		{
			ResetTimer ();


		}
	}

	void FixedUpdate()
	{

	}
	void ResetTimer()
	{
		rope_c = false;
		DetectCollision1.Instance.cageHit = false;
		_startTime = 0.0f;
		// rope_c is cleared and then set again in the same call, so it is true afterward.
		rope_c = true;
	}

    //
    // Return the rotation of the pendulum
    //
    Quaternion PendulumRotation(float angle)
    {
        Quaternion rot = transform.rotation;
        // Adds angle to the current z and wraps the result into -180 to 180; for example, 170 + 30
        // = 200 becomes -160.
        float z = rot.eulerAngles.z + angle;
        if (z > 180)
        {
            z = z - 360;
        }
        if (z < -180)
        {
            z = z + 360;
        }
        rot.eulerAngles = new Vector3(rot.eulerAngles.x, rot.eulerAngles.y, z);
        return rot;
    }
    public void ChangeSprite()
    {

        circlerop.gameObject.transform.GetChild(0).transform.Translate(-0.25f, 0.16f, 0);
        // The translate is a fixed step per call, while the turn is -900 degrees times the frame's
        // deltaTime.
        circlerop.gameObject.transform.GetChild(0).transform.Rotate(Vector3.forward, -50 * Time.deltaTime * 18);
    }
	public void LockAnim()
	{
		// Each call drops the piece by making its body dynamic with gravity 5. Only the call that
		// brings h_lock to exactly 0 sets det and rope_c, so the starting value must be positive.
		h_lock--;
		UnityEngine.Debug.Log ("h_lock:" + h_lock);
		circlerop.GetComponent<SpriteRenderer> ().sortingOrder = 9;
		circlerop.GetComponentInParent <Rigidbody2D> ().bodyType=RigidbodyType2D.Dynamic;
		circlerop.GetComponentInParent <Rigidbody2D> ().gravityScale=5;
		if (h_lock==0)
		{
			det = true;
			rope_c = true;
		}
	}

}
