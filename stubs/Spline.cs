// Stand-in for the spline package (Spline, SplineNode): called members only, own code. A closed path
// straight from node to node and from the last node back to the first; the parameter is counted in
// nodes, 0 at the first node and nodes.Count back at the first.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SplineNode : MonoBehaviour
{
    public Vector3 customValue;
}

public class Spline : MonoBehaviour
{
    public List<SplineNode> nodes = new List<SplineNode>();
    public float start => 0f;
    public float end => nodes.Count;

    public Vector3 GetPositionOnSpline(float param) => Sample(param, n => n.transform.position);
    public Vector3 GetCustomValueOnSpline(float param) => Sample(param, n => n.customValue);
    public Quaternion GetOrientationOnSpline(float param) => Quaternion.LookRotation(GetPositionOnSpline(param + 0.01f) - GetPositionOnSpline(param));

    Vector3 Sample(float param, Func<SplineNode, Vector3> value)
    {
        float p = Mathf.Repeat(param, nodes.Count);
        int i = Math.Min((int)p, nodes.Count - 1);
        return Vector3.Lerp(value(nodes[i]), value(nodes[(i + 1) % nodes.Count]), p - i);
    }
}
