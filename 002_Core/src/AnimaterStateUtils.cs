/// <summary>
/// Helpers over AnimaterState, whose member names are the Animator state names.
/// </summary>
public class AnimaterStateUtils
{
    /// <summary>Walk and run are the move states.</summary>
    public static bool IsMove(AnimaterState _state)
    {
        return _state == AnimaterState.walk || _state == AnimaterState.run;
    }

    public static string GetStateName(AnimaterState _state)
    {
        return _state.ToString();
    }
}
