/*
 * Holds enums, layer-name strings and delegate types that other scripts use; Common has no state,
 * only constants and type declarations.
 */
using UnityEngine;

public class Common
{
	public enum GameState : int
	{
		Playing,
		Gameover
	}

    public enum BallColors : int
    {
        None,
        Red,
        Blue,
        Green,
        Yellow,
        Pink
    }

    public const string LAYER_BALL = "Ball";
	public const string LAYER_BULLET = "Bullet";
	public const string LAYER_WALL = "Wall";
    public const string LAYER_WALL_LINE = "WallForAimingLine";
    public const string LAYER_DEADLINE = "Deadline";
    public const string LAYER_NONE = "NoInteraction";
	public delegate void SimpleEvent();
	public delegate void SimpleEventIntegerParams(int param);

}
