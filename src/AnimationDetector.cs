/*
 * Runs a five-second countdown shown in a text element. PauseAnim clears StoreAndRetrieve.stopani
 * and starts the countdown. Update then lowers and displays the remaining time each frame, and at
 * zero it sets stopani, resets the timer and hides the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationDetector : MonoBehaviour {

    static int count = 0;

    private float interval;

    private bool anim;

    public Text anitext;

    public static AnimationDetector ani_ins;
    public static AnimationDetector Instance
    {
        get { return ani_ins; }
    }

    void Awake()
    {
        ani_ins = this;

    }

    // Use this for initialization
    void Start () {
        interval = 5f;
    }

    // Update is called once per frame
    void Update () {

        if(anim == true)
        {
            // Uses scaled time, so the countdown stalls while Time.timeScale is zero.
            interval -= Time.deltaTime;
            anitext.transform.gameObject.SetActive(true);
            // With 4.6 seconds left this shows 5.
            anitext.text = Mathf.Round(interval).ToString();
            if (interval <= 0)
            {
                StoreAndRetrieve.stopani = true;
                interval = 5f;
                anim = false;
                anitext.transform.gameObject.SetActive(false); // set animation timer inactive
            }
        }


    }

    public void PauseAnim()
    {
        StoreAndRetrieve.stopani = false;
        anim = true;
    }

    public void PlayAnim()
    {
        Time.timeScale = 1; // normal game speed
        BowScript.Instance.st_game = true;
    }
}
