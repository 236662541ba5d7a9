using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the game's ads. None once the ad remover is bought (PlayerPrefs "VJads" set by Purchase).
/// A watched video, or the ads removed, gives the extra life while its offer is open.
/// </summary>
public class AngryBeesAds : MonoBehaviour
{
	public static AngryBeesAds ads_ins;

	public static AngryBeesAds Instance
	{
		get { return ads_ins; }
	}

	void Awake()
	{
		ads_ins = this;
	}

	bool AdsRemoved()
	{
		return PlayerPrefs.GetString("VJads") == "BeeAds";
	}

	public void InterstitialAds()
	{
		if (!AdsRemoved())
		{
			Advertisement.Show("video");
		}
	}

	public void Video_ads()
	{
		if (AdsRemoved())
		{
			GiveLife();
			return;
		}
		Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = result =>
		{
			if (result == ShowResult.Finished)
			{
				GiveLife();
			}
		} });
	}

	void GiveLife()
	{
		if (ScoreUpdate.Instance.addLife.activeSelf)
		{
			ScoreUpdate.Instance.SuccesAddLife();
		}
	}

	public void desPanelBanner()
	{
		if (!AdsRemoved())
		{
			Advertisement.Banner.Hide(true);
		}
	}
}
