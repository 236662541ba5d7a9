/*
 * Ends the game when an object on the ball layer hits this body, then makes the body kinematic
 * until Reset clears it. InitLine must supply the GameManager before any such collision.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Deadline : MonoBehaviour
{
    private GameManager _gameManager;
    private Rigidbody2D _rigidBody;

    private void Start()
    {
        _rigidBody = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {

    }

    public void InitLine(GameManager gameManager)
    {
        _gameManager = gameManager;
    }

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (LayerMask.LayerToName(other.gameObject.layer).Equals(Common.LAYER_BALL))
        {
            _gameManager.OnGameover();
            // Keeps physics from moving the line after game over.
            _rigidBody.isKinematic = true;
        }
    }

    public void Reset()
    {
        _rigidBody.isKinematic = false;
    }
}
