using System.Collections;
using UnityEngine;
public class PowerBee : MonoBehaviour
{

    public GameObject powerBow;
    public GameObject normalBow;
    public bool getpower;
    public GameObject[] ropes;
    int a;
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
        a = 0;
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
        if (a == 0)
        {
            StartCoroutine(TotalSplash());
            a++;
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
