/*
 * Holds game state shared through static members. The int properties read and write PlayerPrefs
 * keys, so they survive restarts and read 0 when a key is absent. The plain bools, star, StarCount
 * and the fruit row collections last only for the session. Several properties share a key and act
 * as aliases: bee_total_score and ins_total_score use Total, bee_cur_score and ins_cur_score use
 * Current, and rowcount0, Beecount and Inscount all use Count0.
 */
using System.Collections.Generic;

using UnityEngine;

public class StoreAndRetrieve : MonoBehaviour
{
  public static bool sec;
  public static bool zom;
  /// <summary>
  /// Enemy path movement and clock rotation in the RotateEnemy scripts run only while this is true,
  /// and Start sets it.
  /// </summary>
  public static bool stopani;
  public static bool exit;
  public static int n_count
  {
    get
    {
      return PlayerPrefs.GetInt("NextCount");
    }
    set
    {
      PlayerPrefs.SetInt("NextCount", value);
    }
  }
  
  public static int turn
  {
    get
    {
      return PlayerPrefs.GetInt("Turn");
    }
    set
    {
      PlayerPrefs.SetInt("Turn", value);
    }
  }
  
  /// <summary>
  /// This is the index into PowerBee.ropes of the rope that splash lights and destroys.
  /// </summary>
  public static int w_rope
  {
    get
    {
      return PlayerPrefs.GetInt("Rope");
    }
    set
    {
      PlayerPrefs.SetInt("Rope", value);
    }
  }
  /// <summary>
  /// The array has 53 slots, indices 0 to 52, and nothing in this class fills them.
  /// </summary>
  public static int[] star=new int[53];
  public static Dictionary<string, int> StarCount = new Dictionary<string, int>();
    public static int bee_total_score
    {
      get
      {
        return PlayerPrefs.GetInt("Total");
      }
      set
      {
        PlayerPrefs.SetInt("Total", value);
      }
    }

    /// <summary>
    /// Each purchase adds to the stored value; for example, the 50dia product reads Current and
    /// writes it back 50 higher.
    /// </summary>
    public static int bee_cur_score
    {
        get
        {
            return PlayerPrefs.GetInt("Current");
        }
        set
        {
            PlayerPrefs.SetInt("Current", value);
        }
    }

    public static int ins_total_score
    {
      get
      {
        return PlayerPrefs.GetInt("Total");
      }
      set
      {
        PlayerPrefs.SetInt("Total", value);
      }
    }

    public static int ins_cur_score
    {
      
        get
        {
            return PlayerPrefs.GetInt("Current");
        }
        set
        {
            PlayerPrefs.SetInt("Current", value);
        }
      }

    public static HashSet<GameObject> fruit_row0 = new HashSet<GameObject>();
    public static HashSet<GameObject> fruit_row1 = new HashSet<GameObject>();
    public static HashSet<GameObject> fruit_row2 = new HashSet<GameObject>();
    public static HashSet<GameObject> fruit_row3 = new HashSet<GameObject>();
    public static HashSet<GameObject> fruit_row4 = new HashSet<GameObject>();
    public static HashSet<GameObject> fruit_row5 = new HashSet<GameObject>();
    public static HashSet<GameObject> ins_fruit_row0 = new HashSet<GameObject>();

    public static List<GameObject> ins_fruit_row1 = new List<GameObject>();
    public static List<GameObject> ins_fruit_row2 = new List<GameObject>();
    public static List<GameObject> ins_fruit_row3 = new List<GameObject>();
    public static List<GameObject> ins_fruit_row4 = new List<GameObject>();
    public static List<GameObject> ins_fruit_row5 = new List<GameObject>();

    public static int rowcount0
    {
        get
        {
            return PlayerPrefs.GetInt("Count0");
        }
        set
        {
            PlayerPrefs.SetInt("Count0", value);
        }
    }

    public static int Beecount
    {
        get
        {
            return PlayerPrefs.GetInt("Count0");
        }
        set
        {
            PlayerPrefs.SetInt("Count0", value);
        }
    }

    public static int Inscount
    {
        get
        {
            return PlayerPrefs.GetInt("Count0");
        }
        set
        {
            PlayerPrefs.SetInt("Count0", value);
        }
    }

    public static int TotalLevel
    {
        get
        {
            return PlayerPrefs.GetInt("Level");
        }
        set
        {
            PlayerPrefs.SetInt("Level", value);
        }
    }

    public static int w_id
    {
        get
        {
            return PlayerPrefs.GetInt("W_ID");
        }
        set
        {
            PlayerPrefs.SetInt("W_ID", value);
        }
    }

     /// <summary>
     /// Field initializers run once per session, and Start does not reset hited or nxt.
     /// </summary>
     public static bool hited = false;

    public static bool one_comp = true;
    public static bool nxt = false;
    #region Unity lifecycle


    void Start()
    {
         // This also zeroes Beecount and Inscount, because they share the Count0 key; the saved
         // NextCount is cleared as well whenever an instance starts.
         rowcount0 = 0;
        one_comp = true;
        sec = true;
        n_count = 0;
        stopani = true;
      
    }

    void Update()
    {
    }


       #endregion
}
