/// <summary>
/// Timings of the chef's progress feedback, in seconds: the bar's fill, then the pause before the
/// bar changes colour.
/// </summary>
public static class Timing
{
    public const float MoveTime = 0.5f;
    public const float ProgressFeedbackTime = 0.1f;
}
