/*
 * Drives level flow in a scene: pausing on Escape, retrying, advancing, loading a chosen level or
 * home, and recording and animating earned stars. State is shared through static StoreAndRetrieve
 * fields and the BowScript singleton, whose st_game flag is cleared on pause and set on resume or
 * home.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneCtrl : MonoBehaviour
{
	public bool gameover;
	public Image[] lockimg;
	public Animator star, star1, star2;
	public Animator diamond;
	public int ind;
	public GameObject pause;
    public static bool replay = false;

	public static SceneCtrl sc_ins;

	public static SceneCtrl Instance
	{
		get
		{ return sc_ins;}
	}

	void Awake()
	{
		sc_ins = this;
	}
    void Start()
    {
		gameover = false;
		// Starting at 1 keeps level one selectable through SaveLevel.
		if (StoreAndRetrieve.TotalLevel==0)
        {
			StoreAndRetrieve.TotalLevel = 1;
        }
	}

	private void Update()
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			AngryBeesAds.Instance.InterstitialAds();
			pause.SetActive(true);
			StoreAndRetrieve.stopani = false;
			BowScript.Instance.st_game = false;
		}
	}
	public void retryGame()
    {
		StoreAndRetrieve.w_rope = 0;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		replay = true;
	}
	public void NextLevel()
    {
		// Only a finished level advances; otherwise ScoreUpdate handles the failure.
		if (gameover)
		{
			StoreAndRetrieve.w_rope = 0;
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
			replay = true;
			// LoadScene takes effect on the next frame, so the active scene is still the current
			// one here and the stored value is the index just requested.
			PlayerPrefs.SetInt("level", SceneManager.GetActiveScene().buildIndex+1);
			StoreAndRetrieve.TotalLevel++;
			LBandAchieve.Instance.AchiveUpdate();
		}
        else
        {
			ScoreUpdate.Instance.FailNextLevel();
		}
	}

	public void SaveLevel(int id)
	{
		Debug.Log("ID:"+id+""+StoreAndRetrieve.TotalLevel);
		ind = id;
        // For example, with TotalLevel 4, id 5 does nothing while id 3 loads Level3.
        if (StoreAndRetrieve.TotalLevel>=id)
        {
			SceneManager.LoadScene("Level" + id);
		}
	}

	IEnumerator StarAnim1()
    {
		star.Play("staranim");
		yield return new WaitForSeconds(1.75f);
		diamond.Play("paneldiamond");
    }
	IEnumerator StarAnim2()
	{
		star.Play("staranim");
		yield return new WaitForSeconds(0.7f);    
		star1.Play("staranim1");
	}
	IEnumerator StarAnim3()
	{
		star.Play("staranim");
		yield return new WaitForSeconds(0.7f);
		star1.Play("staranim1");
		yield return new WaitForSeconds(0.6f);
		star2.Play("staranim2");
	}

	public void CallStarAnim(int starCount)
	{
        if (!StoreAndRetrieve.StarCount.ContainsKey(SceneManager.GetActiveScene().name))
		{
			StoreAndRetrieve.StarCount.Add(SceneManager.GetActiveScene().name, starCount);
		}
        else
        {
			StoreAndRetrieve.StarCount[SceneManager.GetActiveScene().name] = starCount;
		}
        // Each pass writes the same starCount into star at TotalLevel, so the number of entries
        // only repeats the same write.
        foreach (KeyValuePair<string, int> entry in StoreAndRetrieve.StarCount)
        {
			Debug.Log("SC:"+string.Format("Key = {0}, Value = {1}", entry.Key, entry.Value));
			StoreAndRetrieve.star[StoreAndRetrieve.TotalLevel] = starCount;
		}
        // Three stars play at 0, 0.7 and 1.3 seconds; a count outside 1 to 3 plays no animation.
        switch (starCount)
        {
			case 3:
				StartCoroutine(StarAnim3());
				break;
			case 2:
				StartCoroutine(StarAnim2());
				break;
			case 1:
				StartCoroutine(StarAnim1());
				break;
		}
	}

	public void LoadHome()
    {
		SceneManager.LoadScene("level");
		StoreAndRetrieve.stopani = true;
		BowScript.Instance.st_game = true;
	}
	public void ResumeGame()
    {
		pause.SetActive(false);
		StoreAndRetrieve.stopani = true;
		BowScript.Instance.st_game = true;
	}
}
