/*
 * Serializable pair of a Spline and the direction in which to traverse it.
 */
using System;

[Serializable]
public class BranchingSplinePath
{
    public enum Direction
    {
        Forwards,
        Backwards
    }

    public Spline spline;
    public Direction direction;
}
