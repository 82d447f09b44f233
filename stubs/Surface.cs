// Stand-in for the navmesh surface component (Surface): its baking is the engine's and is not rebuilt.
using UnityEngine;

public class Surface : MonoBehaviour
{
    public void BuildNavMesh() { }
}
