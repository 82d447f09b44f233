/// <summary>
/// Holds one shared string constant, the tag name Alga.
/// </summary>
public static class GameRes
{
    public const string ALGA_TAG = "Alga";
}
