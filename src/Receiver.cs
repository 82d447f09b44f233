/// <summary>
/// What a chef's cooking feeds: Chef.Start picks the receiver for its m_Type and Update compares
/// them to tell the two kinds apart.
/// </summary>
public delegate void Receiver();

public static class ReceiverProgressFish
{
    public static void OnReceive()
    {
    }
}

public static class ReceiverFishEnergy
{
    public static void OnReceive()
    {
    }
}
