using UnityEngine;

/// <summary>
/// A drink station: its wrapped sushi are its children, stacked from the first; an eaten one is hidden.
/// </summary>
public class SushiSlot : MonoBehaviour
{
    public GameObject FindTopWrapSushi()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                return transform.GetChild(i).gameObject;
            }
        }
        return null;
    }
}
