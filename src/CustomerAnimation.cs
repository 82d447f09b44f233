/// <summary>
/// Names of the guest animator's parameters.
/// </summary>
public static class CustomerAnimation
{
    public const string isSitting = "isSitting";
    public const string isEating = "isEating";
}
