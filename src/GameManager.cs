using UnityEngine;

/// <summary>
/// Hands itself to its Deadline and ends the round when the line is crossed.
/// </summary>
public class GameManager : MonoBehaviour
{
	public Deadline deadline;
	public Common.GameState gameState;

	void Awake()
	{
		gameState = Common.GameState.Playing;
		deadline.InitLine(this);
	}

	public void OnGameover()
	{
		gameState = Common.GameState.Gameover;
		ScoreUpdate.Instance.FinishGame();
	}
}
