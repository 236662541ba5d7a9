/*
 * Unlocks one level button at startup once the stored total level reaches its requirement. It
 * swaps in the unlocked sprite, enables clicks and its first child, and fills its star images with
 * gold sprites; HowManyStar fills them on demand.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLock : MonoBehaviour
{
    [SerializeField]
    private int levelRequirement;

    public Sprite unlock;
    public Image[] how_many_star;
    public Sprite[] gold;
    static int unlockedCount=0;
	public static LevelLock lev_ins;
	
	public static LevelLock Instance
	{
		get
		{ return lev_ins;}
	}

	void Awake()
	{
		lev_ins = this;
	}
	void Start() 
	{

		if (StoreAndRetrieve.TotalLevel>= levelRequirement)
		{
			GetComponent<Image>().raycastTarget = true;
			GetComponent<Image>().sprite = unlock;
			this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			unlockedCount++;
			int hm;
			// Levels up to 7 show three stars, and later ones show one or two, since integer
			// Random.Range excludes its upper bound.
			if (StoreAndRetrieve.TotalLevel<=7)
           {
				hm = 3;
           }
           else
           {
				hm = Random.Range(1, 3);
           }
			
			if(StoreAndRetrieve.TotalLevel>levelRequirement)
			{
				
				for (int i = 0; i < hm; i++)
				{
					how_many_star[i].sprite = gold[i];
				}
			}
		}
	}
	public void HowManyStar(int h)
    {
		for (int i = 0; i < h; i++)
		{
			how_many_star[i].sprite = gold[i];
		}
	}
}
