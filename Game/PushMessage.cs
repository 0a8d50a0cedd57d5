/// <summary>
/// Carries one push entry: a PushType plus item, price and description fields.
/// </summary>
public class PushMessage
{
    public int itemIdOrDegree;
    public int priceId;
    public PushType pushType;
    public string positionDes;
    public string cardDes;
}
