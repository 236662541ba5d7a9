/*
 * Runs the level's countdowns and switches between the normal and power bee. Update lowers
 * timeLeft each frame, plays the monkey dance once, shows the animation panel once timeLeft is at
 * or below 113, steps pushcount on a fixed period and slides a newly spawned rope toward this
 * object. addPowerbee and addNormalbee flip the shared power flag, the side colliders' trigger
 * mode and the bow animations, and a coroutine swaps the bee objects after 1.02 seconds.
 * SideCollider reads btnainm and power through the static instances and calls addNormalbee.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TimerControl : MonoBehaviour {

    public float timeLeft;
    public Text time_text;
    public Animator monkey;
    public GameObject powerbee ;

    public bool power;

    public Animator beebow ,powerbeebow;
    public GameObject validPower ,dummyPower,validBee;
    public GameObject bowstring,normalBee;
    public GameObject[] sidecol;
    public bool revmonk;
    private bool anim,rev;

    public float period = 0.1f;
    public GameObject beebutton;
    public float animleft;
    public Text animtime;
    public GameObject animpanel, animwarntext;
    int tcount;
    public GameObject PowerBeeVideoPanel,pushdown;
    float nextActionTime;
    public static TimerControl time_ins;

    public Transform parentGameObject;
    public GameObject[] prefrope;
    public GameObject newIns;
    private GameObject newrope;
    private int pushcount;
    private bool ropenext;
    public float interval;
    public static TimerControl Instance
    {
        get
        {
            return time_ins;
        }
    }


    void Awake()
    {
        time_ins = this;
    }

    

    // Use this for initialization
    void Start () {
        power = false;
        revmonk = false;
        anim = true;
        rev = true;
        tcount = 0;
        nextActionTime = 5f;
        // With both set to 5, pushcount steps when Time.time passes 5, 10, 15 and so on.
        period = 5f;
        pushcount = 0;
        ropenext = false;
    }
	
	// Update is called once per frame
	void Update () {

        if (!SceneCtrl.Instance.gameover)
        {
            if (Time.time > nextActionTime)
            {
                // Adding period instead of restarting from Time.time keeps the schedule fixed;
                // after a long frame it catches up one step per frame.
                nextActionTime += period;
                pushcount++;
                
               
                Debug.Log("REV:" + pushcount);
                // pushcount cycles 1, 2, 3, 0.
                if(pushcount >= 4)
                {
                    pushcount = 0;
                }
            } 
        }

        //Text Updated by Timer
        timeLeft -= Time.deltaTime;
        time_text.text = Mathf.Round(timeLeft).ToString();
        // A new random bound is drawn every frame while anim is true, and clearing anim makes the
        // dance play only once.
        if (timeLeft <= Random.Range(115,110) && anim)
        {
            anim = false;
            monkey.Play("monkeydance");
            monkey.StopPlayback();
        }

        if (timeLeft <= 113)
        {
            // This block re-enables these objects every frame, so the checks below must hide them
            // again in the same frame.
            animwarntext.SetActive(true);
            beebutton.SetActive(true);
            animleft -= Time.deltaTime;
            animpanel.SetActive(true);
            animtime.text = Mathf.Round(animleft).ToString();

            if (animleft <= 22.5)
            {
                animwarntext.SetActive(false);
            }
            if (animleft <= 0)
            {
                animpanel.SetActive(false);
                beebutton.SetActive(false);
            }
            else if (SideCollider.Instance.btnainm)
            {
                animpanel.SetActive(false);
            }
        }
        if (ropenext)
        {
            interval += Time.deltaTime;
            // Lerp with factor deltaTime times 0.75 moves the rope that fraction of the remaining
            // distance each frame, about 1.25 percent at 60 frames per second, so it slows as it
            // nears this object.
            if (interval >= 0.001f)
                newrope.transform.position = Vector3.Lerp(newrope.transform.position, transform.position, Time.deltaTime * 0.75f);
           
            if (interval >= 3.25f)
            {
                interval = 0;
                ropenext = false;
            }
           
        }
       
    }

    public void playMonkeyanim()
    {
        if (power)
        {
            monkey.Play("reversemonkey");
            addNormalbee();
           
            
        }

    }

    public void addPowerbee()
    {
        // tcount is set to 0 only in Start, so only the first call activates power; every later
        // call opens the video panel instead.
        if(tcount == 0)
        {
            tcount++;
            Debug.Log("TCount:" + tcount);
            dummyPower.SetActive(true);
            foreach (var obj in sidecol)
            {

                var component = obj.GetComponent<BoxCollider2D>();
                // As triggers, the side colliders stop blocking and raise trigger callbacks
                // instead.
                component.isTrigger = true;
            }
            power = true;
            bowstring.transform.GetChild(0).GetComponent<LineRenderer>().enabled = false;
            bowstring.transform.GetChild(1).GetComponent<LineRenderer>().enabled = false;
            beebow.Play("beebow");
            powerbeebow.Play("powerbee");
            StartCoroutine(powerbeeBowAnim());
            
            animpanel.SetActive(false);
        }
        else if(tcount>0)
        {
            PowerBeeVideoPanel.SetActive(true);
        }
        
        
    }
    IEnumerator powerbeeBowAnim()

    {

        yield return new WaitForSeconds(1.02f);
        validPower.SetActive(true);
        dummyPower.SetActive(false);
        validBee.SetActive(false);

    }

    public void addNormalbee()
    {
        power = false;
       
       
        validBee.SetActive(true);
        foreach (var obj in sidecol)
        {

            var component = obj.GetComponent<BoxCollider2D>();
            component.isTrigger = false;
        }


        validPower.SetActive(false);
        dummyPower.SetActive(true);
        beebow.Play("beebowin");
        powerbeebow.Play("powerbeein");
        StartCoroutine(normalBeeBowAnim());
       
      
    }
    IEnumerator normalBeeBowAnim()

    {

        yield return new WaitForSeconds(1.02f);
        bowstring.transform.GetChild(0).GetComponent<LineRenderer>().enabled = true;
        bowstring.transform.GetChild(1).GetComponent<LineRenderer>().enabled = true;

        validPower.SetActive(false);
        dummyPower.SetActive(false);

    }
    public void closeVideoPanel()
    {
        PowerBeeVideoPanel.SetActive(false);
    }

    public void createNewRope()
    {
        // The int overload excludes the upper bound, so index is 0, 1 or 2 and prefrope needs at
        // least three entries. Calling again while a rope is still moving switches the motion to
        // the new rope without resetting interval.
        int index = Random.Range(0, 3);
        newrope = Instantiate(prefrope[index], newIns.transform.position, Quaternion.identity);
        newrope.transform.parent = parentGameObject.transform;
        ropenext = true;
       
    }
        
}
