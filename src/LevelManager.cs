/*
 * Plays the tail animation every frame and lets callers shift the lev object down or up by 150
 * local units per call.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    [SerializeField]
    Vector3 screenPoint;

    public Vector3 scanPos;
    Vector3 offset,curPosition;
    public GameObject lev;
    public Animator tail;

    void Start()
    {
    }

    void Update ()
    {
        tail.Play("tail");
    }

    public void FindLevel()
    {
        lev.transform.localPosition = new Vector2(lev.transform.localPosition.x, lev.transform.localPosition.y - 150);
    }

    public void FindLevel1()
    {
        lev.transform.localPosition = new Vector2(lev.transform.localPosition.x, lev.transform.localPosition.y + 150);
    }
}
