// Stands in for the billing SDK's client the game keeps (PaymentManager.paymentSdk): no special (test or
// whitelisted) user and no China Unicom card, so the ordinary billing path is always taken.
public class StoreKitClient
{
    public bool IsSpecialUser { get { return false; } }

    public bool isCUCard() { return false; }
}
