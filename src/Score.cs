/// <summary>
/// Holds a score; CalculateScore gives pointSameColor×10 plus fallingDown×2, so 3 and 4 give 38.
/// </summary>
public class Score
{
    private int _score;

    public int GetScore()
    {
        return _score;
    }

    public void SetScore(int score)
    {
        _score = score;
    }

    public int CalculateScore(int pointSameColor, int fallingDown)
    {
        return pointSameColor * 10 + fallingDown * 2;
    }
}
