/// <summary>
/// Holds serialized level settings and returns each one clamped to a fixed range, so values set
/// outside those ranges never reach callers.
/// </summary>
[System.Serializable]
public class LevelProfile
{
    public int _timeToPushDown;
    public int _initRows;
    public int _numberOfDifferentColors;

    public int GetTimeToPushDown()
    {
        return UnityEngine.Mathf.Clamp(_timeToPushDown, 1, 100);
    }

    public int GetInitRow()
    {
        return UnityEngine.Mathf.Clamp(_initRows, 1, 12);
    }

    public int GetNumColor()
    {
        return UnityEngine.Mathf.Clamp(_numberOfDifferentColors, 2, 5);
    }
}
