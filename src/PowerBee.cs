/*
 * Swaps the active bow object between a powered and a normal version. On the first splash call it
 * plays the light animation on the rope at index StoreAndRetrieve.w_rope, destroys that rope 0.9
 * seconds later and goes back to the normal bow. Awake stores the instance in pow so other scripts
 * can reach it through Instance.
 */
using System.Collections;
using UnityEngine;
public class PowerBee : MonoBehaviour
{

    public GameObject powerBow;
    public GameObject normalBow;
    public bool getpower;
    public GameObject[] ropes;
    int splashCount;
    public static PowerBee pow;
    public static PowerBee Instance
    {
        get{ return pow;}
    }
    void Awake()
    {
        pow = this;
    }
    // Use this for initialization
   
    void Start()
    {
        getpower = false;
        splashCount = 0;
    }
    void Update()
    {
    }
    public void AddPower()
    {

        powerBow.SetActive(true);
        normalBow.SetActive(false);
        getpower = true;
    }
    public void NormalBee()
    {
        powerBow.SetActive(false);
        normalBow.SetActive(true);
        getpower = false;
    }
    public void splash()
    {
        // splashCount is set to 0 only in Start, so after the first splash every later call on
        // this instance does nothing.
        if (splashCount == 0)
        {
            StartCoroutine(TotalSplash());
            splashCount++;
        }
    }
    IEnumerator TotalSplash()
    {
        Debug.Log("ST:" + StoreAndRetrieve.w_rope);
        ropes[StoreAndRetrieve.w_rope].GetComponent<Animator>().Play("light");
        yield return new WaitForSeconds(0.9f);
        Destroy(ropes[StoreAndRetrieve.w_rope]);
        NormalBee();
    }
}
