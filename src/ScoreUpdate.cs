/*
 * Manages the level's score and end screen. Start adds the previous current score to the total.
 * addScore and ResultScore act only on every second call, using the one and two counters. Update
 * runs two timers: the extra-life bar, which fails the level when full, and the ball effect, which
 * shows as many balls as DetectTrigger.Instance.a and then updates the fruit score. FinishGame
 * picks failure, an extra-life offer or success with one to three stars.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreUpdate : MonoBehaviour {

	[SerializeField]
	Text bee_total_score;
	[SerializeField]
	Text bee_current_score;
	[SerializeField]
	Text bee_current_score1;
	[SerializeField]
	Text ins_current_score;
	[SerializeField]
	Text fruit_score;


	int bee_current;
	int ins_current;

	/// <summary>
	/// Adds up the scores of counted addScore calls; addFruit shows it.
	/// </summary>
	int h_fruit;


	public GameObject leafPan;
	public Animator[] newrope;

	public BoxCollider2D[] sidecol;

	public GameObject[] ropesprite;

	/// <summary>
	/// Call counters: every second call to addScore or ResultScore takes effect and resets its
	/// counter to 0.
	/// </summary>
	public int one;
	public int two;

	public GameObject balleffect;
	public GameObject balleffect1;
	public GameObject balleffect2;
	public GameObject ballPos;
	public GameObject ballPos1;
	public GameObject ballPos2;
	public bool balle;

	public float interval;

	public Text status;
	public Image w_sts;
	public Sprite[] sts;

	public Animator[] oldrope;

	public Image video_ad;
	public GameObject addLife;

	public bool life;
	/// <summary>
	/// Static: 0 means the extra-life offer has not been used this level and 1 means it has. Start
	/// resets it.
	/// </summary>
	static int li = 0;

	public Text extralife;

	public AudioSource bgsnd;

	public static ScoreUpdate score_ins;

	public static ScoreUpdate Instance
	{
		get
		{
			return score_ins;
		}
	}

	void Awake()
	{
		score_ins = this;
	}

	// Use this for initialization
	void Start ()
	{
		bgsnd.Play ();
		StoreAndRetrieve.bee_total_score = StoreAndRetrieve.bee_total_score + StoreAndRetrieve.bee_cur_score;

		bee_current_score.text = StoreAndRetrieve.bee_cur_score.ToString ();

		one = 0;
		two = 0;


		foreach (BoxCollider2D b in sidecol) 
		{
			b.enabled = true;
		}
		h_fruit = 0;

		balle = false;

		life = false;
		li = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (life) 
		{
			// Fills at 0.15 per second, so an empty bar is full after about 6.7 seconds; the offer
			// then closes and the level is failed.
			video_ad.fillAmount += 0.15f * Time.deltaTime;

			if (video_ad.fillAmount >= 1f)  
			{
				addLife.SetActive (false);
				li = 1;
				leafPan.SetActive (true);
				FailedScore ();
				life = false;
			}
		}

		if (balle == true) 
		{
			interval += Time.deltaTime;

			// After 0.2 seconds each ball moves toward its target by 3 × deltaTime of the
			// remaining distance each frame. The number shown follows DetectTrigger.Instance.a: 1,
			// 2 or 3, and no balls for other values.
			if (interval > 0.2f) 
			{
				if (DetectTrigger.Instance.a == 1) 
				{
					balleffect.SetActive (true);
					balleffect.GetComponent<Animator> ().Play ("ball");
					balleffect.transform.position = Vector3.Lerp (balleffect.transform.position, ballPos.transform.position, Time.deltaTime * 3f);

				} 
				else if (DetectTrigger.Instance.a == 2) 
				{
					balleffect.SetActive (true);
					balleffect.GetComponent<Animator> ().Play ("ball");
					balleffect.transform.position = Vector3.Lerp (balleffect.transform.position, ballPos.transform.position, Time.deltaTime * 3f);

					balleffect1.SetActive (true);
					balleffect1.GetComponent<Animator> ().Play ("ball");
					balleffect1.transform.position = Vector3.Lerp (balleffect1.transform.position, ballPos1.transform.position, Time.deltaTime * 3f);

				} 
				else if (DetectTrigger.Instance.a == 3) 
				{
					balleffect.SetActive (true);
					balleffect.GetComponent<Animator> ().Play ("ball");
					balleffect.transform.position = Vector3.Lerp (balleffect.transform.position, ballPos.transform.position, Time.deltaTime * 3f);

					balleffect1.SetActive (true);
					balleffect1.GetComponent<Animator> ().Play ("ball");
					balleffect1.transform.position = Vector3.Lerp (balleffect1.transform.position, ballPos1.transform.position, Time.deltaTime * 3f);

					balleffect2.SetActive (true);
					balleffect2.GetComponent<Animator> ().Play ("ball");
					balleffect2.transform.position = Vector3.Lerp (balleffect2.transform.position, ballPos2.transform.position, Time.deltaTime * 3f);

				}
			}

			// At 1.1 seconds the balls are hidden, the fruit score is shown and the timer resets
			// for the next effect.
			if (interval >= 1.1f) 
			{
				balleffect.SetActive (false);
				balleffect1.SetActive (false);
				balleffect2.SetActive (false);
				balle = false;
				addFruit ();

				interval = 0f;
			}
		}
	} // End of Update

	public void addScore(int score)
	{
		one++;

		// When one starts at 0, FinishGame's success path counts addScore(1) without scoring. The
		// following addScore(3) then adds 3 × 5 = 15.
		if (one == 2) {
			
			int points = score * 5;

			Debug.Log ("ScoreBee:" + points + "Cur:" + bee_current + "Score:" + score);

			StoreAndRetrieve.bee_cur_score = StoreAndRetrieve.bee_cur_score + points;

			bee_current_score.text = StoreAndRetrieve.bee_cur_score.ToString ();

			Debug.Log ("FruitPlay:" + balle);
			h_fruit = h_fruit + score;

			one = 0;

		}
	}

	public void addInsScore(int score)
	{
		int s = score * 5;
		ins_current = ins_current + s;
		StoreAndRetrieve.ins_cur_score = ins_current;
		ins_current_score.text = StoreAndRetrieve.ins_cur_score.ToString ();
	}
		
	public void addFruit()
	{
		fruit_score.text = h_fruit.ToString ();
	}

	//FinshScore
	public void FinishGame()
	{
		StoreAndRetrieve.stopani = false;
		bgsnd.Stop ();

		// From level 14 on, a loss first offers an extra life when li is 0 and fails outright when
		// li is 1. Lower levels fail at once with a video ad.
		if (StoreAndRetrieve.TotalLevel >= 14 && SceneCtrl.Instance.gameover == false) 
		{
			if (li == 0) 
			{
				life = true;

				addLife.SetActive (true);
			}

			if (li == 1) 
			{
				w_sts.sprite = sts [1];	
				BowScript.Instance.sendb = true;
				leafPan.SetActive (true);
				status.text = "Sorry! You Didn't Completed This Level";
				FailedScore ();

				li = 0;
			}

		}
		else if (SceneCtrl.Instance.gameover == false) 
		{
			w_sts.sprite = sts [1];	

			AngryBeesAds.Instance.Video_ads ();      
			BowScript.Instance.st_game =false;
			leafPan.SetActive (true);
			status.text = "Sorry! You Didn't Completed This Level";

			FailedScore ();
		}

		 // A win always gives the one-star call first. A second call gives three stars when
		 // BowScript.Instance.a is 1 or 2 and above, and two stars when it is 0.
		 if (SceneCtrl.Instance.gameover == true) {

			w_sts.sprite = sts [0];
			AngryBeesAds.Instance.Video_ads ();      
			BowScript.Instance.st_game =false;
			leafPan.SetActive (true);

			LBandAchieve.Instance.AchiveUpdate ();
			SceneCtrl.Instance.CallStarAnim (1);
			addScore (1);

			ResultScore (1);

			if (BowScript.Instance.a == 1) 
			{
				SceneCtrl.Instance.CallStarAnim (3); 
				addScore (3);
				ResultScore (3);
			} 
			else if (BowScript.Instance.a == 0) 
			{
				SceneCtrl.Instance.CallStarAnim (2);
				addScore (2);
				ResultScore (2);
			} 
			else if (BowScript.Instance.a >= 2)
			{
				SceneCtrl.Instance.CallStarAnim (3);
				addScore (3);
				ResultScore (3);
			}

		}
		

	}

	public void ResultScore(int score)
	{
		two++;

		if (two == 2) {
			status.gameObject.transform.GetChild (0).gameObject.SetActive (true);
			// Shows the score of the second call × 5, so a three-star win reads 15.
			status.text = "Congragulations You Have Collected " + score * 5 + "     In This Level";
			Debug.Log ("ONe:" + one);
			int se = score * 5;
			int result = 0;
			result = StoreAndRetrieve.bee_cur_score;
			result = result + se;
			bee_current_score1.text = StoreAndRetrieve.bee_cur_score.ToString ();
			two = 0;
		}
	}

	public void FailedScore()
	{
		bee_current_score1.text = StoreAndRetrieve.bee_cur_score.ToString ();
	}

	public void AddOneLife()
	{
		AngryBeesAds.Instance.Video_ads ();
		// Marks the extra life as used, so the next failed FinishGame fails directly.
		li = 1;
	}

	public void SuccesAddLife()
	{
		// Restores play after the extra life: it hides the offer, shows BowScript's sixth object,
		// sets a to 1, clears the bar and sets li to 1.
		addLife.SetActive (false);
		BowScript.Instance.b [5].SetActive (true);
		extralife.text = 2.ToString();
		StoreAndRetrieve.one_comp = true;
		BowScript.Instance.a = 1;
		StoreAndRetrieve.stopani = true;
		video_ad.fillAmount = 0;
		life = false;
		li = 1;
	}

	public void FailNextLevel()
	{
		status.text = "You Have Not Scored Three Stars In Atleast Five Stages In The Previous Level. Please purchase Some Diamonds";
		// The shop panel opens 3.5 seconds later, which needs this component's object to stay
		// active.
		StartCoroutine (PurchasePanel ());
	}

	IEnumerator PurchasePanel()
	{
		yield return new WaitForSeconds (3.5f);
		ShopPanel.Instance.PanelIn ();
	}

} // End of ScoreUpdate
