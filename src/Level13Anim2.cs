/*
 * Plays a parrot call-then-help sequence in a loop and toggles game sound. Start resets the shared
 * static sound flags and runs the first sequence. Update starts the next sequence once the help
 * clip's length has passed with stopani true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level13Anim2 : MonoBehaviour {
    public Animator[] ani_obj;
    private string s;
    public Image soundImg;
    public Sprite[] on_off;
    /// <summary>
    /// Static, so it is shared by every instance and reset by each one's Start. True means sound is
    /// muted, and the static sound flag then holds false.
    /// </summary>
    public static bool sounded = false;
    float len, tot;
    AnimatorClipInfo[] inf;
    bool counting;
    public AudioSource par_audio;
    public static bool sound;

    void Start () {
        s = SceneManager.GetActiveScene().name;
        counting = false;
        MoveAnim();
        sounded = false;
        sound = true;
    }

    // Update is called once per frame
    void Update () {
        if (counting)
        {
            tot = tot + Time.deltaTime;
            // tot keeps counting while stopani is false, so resuming after the clip length has
            // passed restarts the sequence at once.
            if (StoreAndRetrieve.stopani && tot >= len)
            {
                counting = false;
                tot = 0;
                MoveAnim();
            }
        }
    }

    void MoveAnim()
    {
        StartCoroutine(HelpMe());
    }

    /// <summary>
    /// After 1.25 s this switches ani_obj[1] to help and starts the timing. counting stays false during
    /// the wait, so Update can't restart the loop early.
    /// </summary>
    IEnumerator HelpMe ()
    {
        ani_obj[0].Play("parrotsound", -1, 0f);
        if (gameObject.name != "parrot_par_1" && sound)
        {
            par_audio.Play();
            Debug.Log("AudioParot");
        }
        yield return new WaitForSeconds(1.25f);
        counting = true;
        ani_obj[1].Play("help", -1, 0f);
        if (gameObject.name != "parrot_par_1")
        {
            par_audio.Stop();
        }
        try
        {
            inf = ani_obj[1].GetCurrentAnimatorClipInfo(0);
            len = inf[0].clip.length;
        }
        catch (System.Exception) { }
    }

    /// <summary>
    /// Each call flips sounded. When muted, it shows on_off[1] and stops the background source.
    /// When unmuted, it shows on_off[0] and plays the source again.
    /// </summary>
    public void SoundCtrl()
    {
        sounded = !sounded;
        if (sounded)
        {
            soundImg.sprite = on_off[1];
            sound = false;
            ScoreUpdate.Instance.bgsnd.Stop();
        }
        else
        {
            soundImg.sprite = on_off[0];
            sound = true;
            ScoreUpdate.Instance.bgsnd.Play();
        }
    }
}
