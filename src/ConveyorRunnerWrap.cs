using UnityEngine;

/// <summary>
/// The wrap modes of ConveyorRunner: the engine's Loop, Once and PingPong, and Continue, which wraps
/// the value around from start to end.
/// </summary>
public partial class ConveyorRunner
{
    public enum WrapMode
    {
        Continue,
        Loop,
        Once,
        PingPong
    }

    float WrapAround(float v, float start, float end)
    {
        return Mathf.Repeat(v - start, end - start) + start;
    }
}
