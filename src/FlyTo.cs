using DG.Tweening;
using UnityEngine;

/// <summary>
/// Flies a delivered item to a chef's container, which takes it in on landing.
/// </summary>
public class FlyTo : MonoBehaviour
{
    public void Launch(Transform target)
    {
        transform.DOJump(target.position, 1f, 1, 0.5f).OnComplete(() => target.GetComponent<Container>().AddBoxNoAnim(gameObject));
    }
}
