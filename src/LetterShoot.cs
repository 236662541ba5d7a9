/*
 * Drives a slingshot. The stone hangs on a SpringJoint2D anchored at fixobj. A mouse press frees
 * it from the spring, and while the button is held Dragging puts it at the mouse, no farther than
 * maxstretch from the catapult. Releasing re-enables the spring, which pulls the stone back.
 * Update treats the first frame the stone slows down as the launch: it removes the spring and
 * restores the faster previous velocity. The two line renderers draw the band while the spring
 * exists, and NextStone and BackStone cycle the stone sprite through StoreAndRetrieve.n_count.
 */
using UnityEngine;

public class LetterShoot : MonoBehaviour 
{

	public float maxstretch;
	public LineRenderer leftline;
	public LineRenderer rightline;
	SpringJoint2D spring;
	Transform catapult;
    /// <summary>
    /// Static flags, shared with any other script that reads them.
    /// </summary>
    public static bool stop_laser;

	Ray rayToMouse;
	/// <summary>
	/// Squared once in Start so drags can be checked against sqrMagnitude without a square root.
	/// </summary>
	float maxstrectchSqr;
	float circleRadius;
    public static bool clickedOn = false;

#region Dragging
    /// <summary>
    /// The stone's velocity from the last frame in which it was not held, used to detect and carry
    /// out the launch.
    /// </summary>
    Vector2 prevVelocity;
    #endregion

	public bool over;

    public Rigidbody2D stone;
	public Sprite[] next_stone;

	public Collider2D[] side_col;

    public GameObject fixobj;

	public Animator bee;

    bool rot;

    public static LetterShoot letter_ins;

    public bool arrow; 

    public static LetterShoot Instance
    {
        get
        {
            // Finds the object in the scene if it is read before Awake has assigned it.
            if (letter_ins == null)
            {
                letter_ins = FindObjectOfType(typeof(LetterShoot)) as LetterShoot;
            }
            return letter_ins;
        }
    }

    void Awake()
    {
        letter_ins = this;

        // The stone must carry a SpringJoint2D, and fixobj is the point it is pulled toward.
        spring = stone.GetComponent<SpringJoint2D>();
        catapult = fixobj.transform;

    } // End of Awake



	// Use this for initialization
	void Start () 
	{
	    arrow = true;

        rot = true;
        lineRend();

		// The ray starts at the catapult; Dragging sets its direction whenever the pull must be
		// clamped.
		rayToMouse = new Ray(catapult.position,Vector2.zero);
		maxstrectchSqr = maxstretch * maxstretch;

		// The stone's collider must be a CircleCollider2D, or the cast gives null and the next
		// line fails.
		CircleCollider2D circle = stone.GetComponent<Collider2D>() as CircleCollider2D;
        circleRadius = circle.radius;
		over = false;

		StoreAndRetrieve.n_count = 0;
        	stop_laser = false;
    } // End of Start

	// Update is called once per frame
	void Update () 
	{
		// All slingshot handling stops while StoreAndRetrieve.one_comp is true.
		if (StoreAndRetrieve.one_comp == false) 
		{
			if(clickedOn)
			{
				Dragging();
			}

			if(spring != null)
			{
				// After release the spring speeds the stone toward the anchor. Once the stone
				// passes it and starts to slow, this frame's speed drops below the previous
				// frame's. The spring is then removed and the stone keeps the faster previous
				// velocity, so it flies on. Destroy takes effect at the end of the frame, so the
				// spring can still be used on the next lines.
				if(!stone.isKinematic  && prevVelocity.sqrMagnitude > stone.velocity.sqrMagnitude)
				{
					Debug.Log ("preVe:" + prevVelocity.sqrMagnitude + "StonV:" + stone.velocity.sqrMagnitude);
					Destroy(spring);
					spring.enabled = false;
					stone.velocity = prevVelocity;
				
					if(spring.isActiveAndEnabled == true)
					{
						Debug.Log ("SpringEnable");
						stone.isKinematic = true;
					}

				}//if

				// Sampled only while not held, so velocities set during the drag never count as a
				// launch.
				if(!clickedOn)
				{
                prevVelocity = ( stone.velocity * 1f);
                Debug.Log ("Stone");
				}

				lineRendUpdate();

			}//if
			else
			{
				leftline.enabled = false;
				rightline.enabled = false;
			}
		}///if
    }// Update


	void lineRend()
	{
			leftline.SetPosition(0, leftline.transform.position);
			rightline.SetPosition(0, rightline.transform.position);
		// Before the first drag, both band ends meet at a fixed point below the catapult.
		leftline.SetPosition(1, new Vector3(0.4f , -20f , 0));
		rightline.SetPosition(1, new Vector3(0.4f , -20f , 0));

		leftline.sortingLayerName = "ForeGround";
		rightline.sortingLayerName = "ForeGround";

		leftline.sortingOrder = 3;
		rightline.sortingOrder = 3;
	} // End of Line Renderer


	void OnMouseDown()
	{
		StoreAndRetrieve.hited = true;

		// The spring is turned off during the drag so the stone follows the mouse without being
		// pulled back.
		spring.enabled = false;
		stone.isKinematic = false;

		clickedOn = true;

	} // End of MousePress

	 void OnMouseUp()
	{
		arrow = false;

		spring.enabled = true;

		clickedOn = false;

        stop_laser = true;

		bee.Play("upfly");

		// Raises the side colliders' sprites to sorting order 10 once the shot is released.
		foreach (Collider2D side in side_col) 
		{
			side.GetComponent<SpriteRenderer> ().sortingOrder = 10;
		}
			

	} // End of MouseRelease

	void Dragging() 
	{
		Vector3 beeStone = fixobj.transform.position - this.stone.transform.position;
		beeStone.Normalize ();
		Quaternion q1 = Quaternion.LookRotation (beeStone);
		stone.transform.rotation = Quaternion.Slerp (stone.transform.rotation, q1, Time.deltaTime * 5.5f);
		// Points the stone's up axis toward fixobj, along the pull line.
		stone.transform.rotation = Quaternion.LookRotation (Vector3.forward, beeStone);

		// When the stone is within 0.5 of x 0, it turns only part of the way from upright. At 60
		// fps the Slerp factor is 10.5 / 60, about 0.175.
		if(stone.transform.position.x >= -0.5f)
		{
			if (stone.transform.position.x <= 0.5f)
			{
				stone.transform.rotation = Quaternion.Slerp (Quaternion.EulerRotation (0, 0, 0), Quaternion.LookRotation (Vector3.forward, beeStone), Time.deltaTime * 10.5f);
			}
		}			

		Vector3 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		Vector2 catapultToMouse = mousepos - catapult.position;

		// Clamps the pull. With maxstretch 3 and the mouse 5 units from the catapult, the stone
		// sits 3 units out along the same direction.
		if(catapultToMouse.sqrMagnitude >= maxstrectchSqr)
		{
			rayToMouse.direction = catapultToMouse;
			mousepos = rayToMouse.GetPoint(maxstretch);
		}

		// ScreenToWorldPoint returns the camera's depth, so z is reset to keep the stone in the 2D
		// plane.
		mousepos.z = 0;

		stone.transform.position = mousepos;
			

			
		// Stores which side of x 0 the stone is pulled to: 1 for left, 2 for right.
		if (stone.position.x < 0)
		{
			StoreAndRetrieve.turn = 1;
		}
		else
		{
			StoreAndRetrieve.turn = 2;
		} 
			
	} // End of Dragging

	void lineRendUpdate()
	{
			leftline.SetPosition(1, stone.transform.position);
			rightline.SetPosition(1, stone.transform.position);
	} //End of LineRenderer Update


	/// <summary>
	/// Wraps from 25 to 0, so next_stone needs 26 sprites, at indices 0 to 25.
	/// </summary>
	public void NextStone()
	{
		if (StoreAndRetrieve.n_count == 25)
		{
			StoreAndRetrieve.n_count = 0;
			stone.GetComponent<SpriteRenderer> ().sprite = next_stone [StoreAndRetrieve.n_count];
		}
		else 
		{
			StoreAndRetrieve.n_count++;
			stone.GetComponent<SpriteRenderer> ().sprite = next_stone [StoreAndRetrieve.n_count];
			Debug.Log ("Count-:" + StoreAndRetrieve.n_count);
		}
	}

	public void BackStone()
	{
		// Wraps from 0 back to 25, the mirror of NextStone.
		if (StoreAndRetrieve.n_count == 0) 
		{
			StoreAndRetrieve.n_count = 25;
			stone.GetComponent<SpriteRenderer> ().sprite = next_stone [StoreAndRetrieve.n_count];
		}
		else 
		{
			StoreAndRetrieve.n_count--;
			stone.GetComponent<SpriteRenderer> ().sprite = next_stone [StoreAndRetrieve.n_count];
			Debug.Log ("Count-:" + StoreAndRetrieve.n_count);
		}

		if (StoreAndRetrieve.n_count == 2) 
		{
			StoreAndRetrieve.n_count = 2;
			stone.GetComponent<SpriteRenderer> ().sprite = next_stone [StoreAndRetrieve.n_count];
		}
	}


} // End of LetterShoot Script
