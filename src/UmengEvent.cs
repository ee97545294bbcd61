/// <summary>
/// The analytics events the game sends.
/// </summary>
public enum UmengEvent
{
    Purchase
}
