/*
 * Watches trigger entries on this object. When a PowerBee collider arrives while
 * DetectTrigger.revmonk is false, it destroys that object and tells TimerControl to return to the
 * normal bee. It also sets StoreAndRetrieve.one_comp and btnainm, and TimerControl's Update reads
 * btnainm to hide its panel.
 */
using UnityEngine;

public class SideCollider : MonoBehaviour {

    public bool btnainm;
    public static SideCollider side_ins;
    public GameObject bee;
    public GameObject powerbee;
    public static SideCollider Instance {
        get {
            return side_ins;
        }
    }
    void Awake()
    {
        side_ins = this;
    }
    // Use this for initialization
    void Start () {
        btnainm = false;
    }
	
	void Update()
    {

    }
   
    
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Other:" + other);
        // A monkey entering while power is off returns early; with power on it falls to the next
        // test, which only passes for PowerBee.
        if (other.name.Equals("monkey") && (!TimerControl.Instance.power))
        {
            return;
        }
        else if (!DetectTrigger.revmonk && other.gameObject.name.Equals("PowerBee") && other.name != "Zombieobj")
        {
            Debug.Log("SideName:" + other + "TAG:" + other.tag);
            bee = other.gameObject;
            Destroy(other.gameObject);
            TimerControl.Instance.addNormalbee();
            StoreAndRetrieve.one_comp = true;
            btnainm = true;
            
        }



    }
}
