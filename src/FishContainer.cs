/// <summary>
/// The fish bin that the helper workers collect from; GameManager stocks it with fish boxes at start.
/// </summary>
public class FishContainer : Container
{
    public void Initialize()
    {
        while (!IsFull())
        {
            AddBoxNoAnim(Instantiate(GameManager.Instance.m_FishBoxPrefab));
        }
    }
}
