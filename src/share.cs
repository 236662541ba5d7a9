/*
 * Opens outside content from UI handlers. shareText sends a plain-text Android share intent with
 * the subject and body fields through the current Unity activity. The other methods open fixed
 * store pages through Application.OpenURL.
 */
using UnityEngine;

public class share : MonoBehaviour {
    
    private string subject = "RenlaRixUnit";
    private string body = "https://play.google.com/store/apps/developer?id=renlarix+unit";
	public void shareText ()
	{
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // The Intent setters return the intent, so Call asks for an AndroidJavaObject result; the
        // action and extra keys are read as static strings from the Intent class.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // Starting the intent from the current Unity activity hands it to the system. The Java
        // bridge classes it relies on exist only on Android.
        currentActivity.Call("startActivity", intentObject);
	}

    public void OpenMoreGames()
	{
		// market: scheme URLs are handled by an installed store app; these methods differ only in
		// the page they open.
		Application.OpenURL("market://search?q=renlarixtech");
    }
	public void RateIt()
	{
		Application.OpenURL("market://details?id=com.renlarix.angrybees&hl=en");
		
	}
	public void MoreCarrom()
	{
		Application.OpenURL("market://details?id=com.calderio.classiccarrom3d&hl=en");
		
	}
	public void MoreSnakeAndLadder()
	{
		Application.OpenURL("market://details?id=com.calderio.snakesandladders2dclassic&hl=en");
	}
	public void MorePitcars()
	{
		Application.OpenURL("market://details?id=com.calderio.pitchcarscarrom3d&hl=en");
	}
	public void MoreMangatha()
	{
		Application.OpenURL("market://details?id=com.calderio.mangathacards&hl=en");
	}
	public void MoreAutoRace()
	{
		Application.OpenURL("market://details?id=com.aldelia.AutoRace&hl=en");
	}
}
