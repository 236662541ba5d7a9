/*
 * Shows a waiting panel for eight seconds on the first scene start of the session, keeping playG
 * true until the wait ends or playGame dismisses the panel early. ExitGame quits the application.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitApplication : MonoBehaviour
{
    public static bool playG=true;
    /// <summary>
    /// This field is static, so it survives scene loads and the wait runs only once.
    /// </summary>
    static int startCount;

    public GameObject wait;
    public static QuitApplication quit;

	public static QuitApplication Instance
	{
		get
		{ return quit;}
	}

	void Awake()
	{
		quit = this;
        // This runs again on every load, so playG stays true until waitingAnim or playGame clears
        // it.
        playG = true;
	}
	void Start()
    {
        if (StoreAndRetrieve.exit)
        {
            playG = true;
        }
        if (startCount == 0)
        {
            startCount++;
            StartCoroutine(waitingAnim());
        }
    }
    public void OnApplicationQuit()
    {

    }

    IEnumerator waitingAnim()
    {
        playG = true;
        wait.SetActive(true);
        yield return new WaitForSeconds(8);
        wait.SetActive(false);  
        playG = false;
        AngryBeesAds.Instance.desPanelBanner();
    }

    public void playGame()
    {
        wait.SetActive(false);
        playG = false;
    }
    public void ExitGame()
    {
        Application.Quit();
    }
}
