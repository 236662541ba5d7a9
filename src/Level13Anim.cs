/*
 * Drives looping animator clips chosen by the active scene's name, and pauses or resumes every
 * animator in ani_obj from the shared StoreAndRetrieve.stopani flag. Start caches the scene name
 * once. Update then adds each frame's time to tot and, for the matching scene, calls one play
 * method whenever tot reaches len. Each play method restarts one named clip on every ani_obj
 * animator and stores its length in len, so the next restart waits one clip length. Level13
 * instead runs on its own 1.02 second timer through the PlayPink coroutine, which also plays the
 * eye-closing clips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level13Anim : MonoBehaviour
{
    public Animator[] eye;
    public Animator[] eyert;
    public Animator[] ani_obj;
    /// <summary>
    /// Cached in Start, so Update never re-reads the scene name.
    /// </summary>
    private string s;
    /// <summary>
    /// Level13 repeat timer, reset to zero each time it passes 1.02 seconds.
    /// </summary>
    private float interval;
    /// <summary>
    /// Length in seconds of the clip last started. It starts at 0, so the first frame with stopani
    /// true plays the clip at once.
    /// </summary>
    private float len;
    /// <summary>
    /// Seconds since the last restart. It grows every frame even while stopani is false, so when
    /// play resumes with tot already past len, the clip restarts on that frame.
    /// </summary>
    private float tot;
    AnimatorClipInfo[] inf;
    private int i;

    void Start()
    {
        s = SceneManager.GetActiveScene().name;
        if (s.Equals("Level13"))
        {
            StartCoroutine(PlayPink());
        }
    }

    private void Update()
    {
        tot = tot + Time.deltaTime;
        if (s.Equals("Level13"))
        {
            this.interval = this.interval + Time.deltaTime;
            if (this.interval >= 1.02f)
            {
                this.interval = 0f;
                StartCoroutine(PlayPink());
            }
        }

        if(s.Equals("Level6") && StoreAndRetrieve.stopani)
        {
            interval = interval + Time.deltaTime;
            // Example: a 1.5 s clip sets len to 1.5. At 60 frames per second tot passes 1.5 after
            // about 90 frames, the clip restarts from time 0 and tot goes back to 0.
            if (tot >= len)
            {
                Level6Anim();
                tot = 0;
            }
        }
        if (s.Equals("Level16") && StoreAndRetrieve.stopani)
        {
            interval = interval + Time.deltaTime;
            if (tot >= len)
            {
                MoveAnim();
                tot = 0;
            }
        }
        if (s.Equals("Level20") && StoreAndRetrieve.stopani)
        {
            interval = interval + Time.deltaTime;
            if (tot >= len)
            {
                Level20Anim();
                tot = 0;
            }
        }
        if (s.Equals("Level22") && StoreAndRetrieve.stopani)
        {
            interval = interval + Time.deltaTime;
            if (tot >= len)
            {
                Level22Anim();
                tot = 0;
            }
        }
        if (s.Equals("Level24") && StoreAndRetrieve.stopani)
        {
            interval = interval + Time.deltaTime;
            if (tot >= len)
            {
                Level24Anim();
                tot = 0;
            }
        }
        if (s.Equals("Level25") && StoreAndRetrieve.stopani)
        {
            interval = interval + Time.deltaTime;
            if (tot >= len)
            {
                Level25Anim();
                tot = 0;
            }
        }
        // Levels 26 to 34, and Levels 35 to 38 below, both loop the bigbat clip through
        // Level26Anim.
        if (s.Equals("Level26") || s.Equals("Level27") || s.Equals("Level28") || s.Equals("Level29") || s.Equals("Level30") || s.Equals("Level31") || s.Equals("Level32") || s.Equals("Level33") || s.Equals("Level34"))
        {
            if (StoreAndRetrieve.stopani)
            {
                interval = interval + Time.deltaTime;
                if (tot >= len)
                {
                    Level26Anim();
                    tot = 0;
                }
            }
        }
        if (s.Equals("Level35") || s.Equals("Level36") || s.Equals("Level37") || s.Equals("Level38"))
        {
            if (StoreAndRetrieve.stopani)
            {
                interval = interval + Time.deltaTime;
                if (tot >= len)
                {
                    Level26Anim();
                    tot = 0;
                }
            }
        }
        // Levels 39 to 51 loop the move1 clip.
        if (s.Equals("Level39") || s.Equals("Level40") || s.Equals("Level41") || s.Equals("Level42") || s.Equals("Level43") || s.Equals("Level44") || s.Equals("Level45") || s.Equals("Level46") || s.Equals("Level47") || s.Equals("Level48") || s.Equals("Level49") || s.Equals("Level50") || s.Equals("Level51"))
        {
            if (StoreAndRetrieve.stopani)
            {
                interval = interval + Time.deltaTime;
                if (tot >= len)
                {
                    Level39Anim();
                    tot = 0;
                }
            }
        }

        // Runs every frame in every scene. Speed 0 freezes each ani_obj animator in place while
        // stopani is false, and speed 1 resumes it.
        for (i = 0; i < ani_obj.Length; i++)
        {
            if (!StoreAndRetrieve.stopani)
            {
                ani_obj[i].speed = 0;
            }
            else
            {
                ani_obj[i].speed = 1;
            }
        }
        
    }

    /// <summary>
    /// Checks stopani once when started. After a 0.01 s wait it restarts level11in1 on ani_obj[0]
    /// and the close clips on the first four eye and eyert animators, so these arrays need at least
    /// one, four and four elements.
    /// </summary>
    private IEnumerator PlayPink()
    {
        if (StoreAndRetrieve.stopani)
        {
            yield return new WaitForSeconds(0.01f);
            ani_obj[0].Play("level11in1",-1, 0f);
            eye[0].Play("eyeclose", -1, 0f);
            eye[1].Play("eyeclose", -1, 0f);
            eye[2].Play("eyeclose", -1, 0f);
            eye[3].Play("eyeclose", -1, 0f);
            eyert[0].Play("eyecloseright", -1, 0f);
            eyert[1].Play("eyecloseright", -1, 0f);
            eyert[2].Play("eyecloseright", -1, 0f);
            eyert[3].Play("eyecloseright", -1, 0f);
        }
    }

    /// <summary>
    /// Restarts staranim from normalized time 0 on each ani_obj animator, with layer -1 letting the
    /// Animator find the state by name. It then reads the clip length on layer 0. If that animator
    /// reports no clip, the exception is swallowed and len keeps its earlier value. len ends as the
    /// length from the last animator that reported one. The other play methods follow the same
    /// pattern with a different clip name.
    /// </summary>
    void MoveAnim()
    {
        for (i = 0; i < ani_obj.Length; i++)
        {
            ani_obj[i].Play("staranim",-1,0f);
            try
            {
                inf = ani_obj[i].GetCurrentAnimatorClipInfo(0);
                len = inf[0].clip.length;
            }
            catch (System.Exception) { }
        }
    }

    void Level20Anim()
    {
        for (i = 0; i < ani_obj.Length; i++)
        {
            ani_obj[i].Play("rotstar", -1, 0f);
            try
            {
                inf = ani_obj[i].GetCurrentAnimatorClipInfo(0);
                len = inf[0].clip.length;
            }
            catch (System.Exception) { }
        }
    }

    void Level22Anim()
    {
        for (i = 0; i < ani_obj.Length; i++)
        {
            ani_obj[i].Play("bodylarge", -1, 0f);
            try
            {
                inf = ani_obj[i].GetCurrentAnimatorClipInfo(0);
                len = inf[0].clip.length;
            }
            catch (System.Exception) { }
        }
    }

    void Level24Anim()
    {
        for (int i = 0; i < ani_obj.Length; i++)
        {
            ani_obj[i].Play("flyenemy", -1, 0f);
            try
            {
                inf = ani_obj[i].GetCurrentAnimatorClipInfo(0);
                len = inf[0].clip.length;
            }
            catch (System.Exception) { }
        }
    }

    void Level25Anim()
    {
        for (int i = 0; i < ani_obj.Length; i++)
        {
            ani_obj[i].Play("bigorange", -1, 0f);
            try
            {
                inf = ani_obj[i].GetCurrentAnimatorClipInfo(0);
                len = inf[0].clip.length;
            }
            catch (System.Exception) { }
        }
    }

    void Level26Anim()
    {
        for (i = 0; i < ani_obj.Length; i++)
        {
            ani_obj[i].Play("bigbat", -1, 0f);
            try
            {
                inf = ani_obj[i].GetCurrentAnimatorClipInfo(0);
                len = inf[0].clip.length;
            }
            catch (System.Exception) { }
        }
    }

    void Level39Anim()
    {
        for (i = 0; i < ani_obj.Length; i++)
        {
            ani_obj[i].Play("move1", -1, 0f);
            try
            {
                inf = ani_obj[i].GetCurrentAnimatorClipInfo(0);
                len = inf[0].clip.length;
            }
            catch (System.Exception) { }
        }
    }

    /// <summary>
    /// Used only for Level6, looping the pinkcol clip.
    /// </summary>
    void Level6Anim()
    {
        for (i = 0; i < ani_obj.Length; i++)
        {
            ani_obj[i].Play("pinkcol", -1, 0f);
            try
            {
                inf = ani_obj[i].GetCurrentAnimatorClipInfo(0);
                len = inf[0].clip.length;
            }
            catch (System.Exception) { }
        }
    }
}
