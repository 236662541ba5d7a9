/*
 * Measures frames per second with an endless coroutine that samples the frame counter every
 * frequency seconds, and draws the latest value each GUI pass.
 */
using UnityEngine;

using System.Collections;

public class FPSCounter : MonoBehaviour
{
    public int FramesPerSec { get; protected set; }
    public float frequency = 0.5f;


    void Start()
    {
        StartCoroutine(FPS());
    }


    private IEnumerator FPS()
    {
        for ( ; ; )
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // Display it
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
        }
    }


	// GUI
	void OnGUI()
	{
		GUI.color = Color.red;
		GUI.Label(new Rect(20,20,100,30), "FPS: " + FramesPerSec.ToString());
	}
}
