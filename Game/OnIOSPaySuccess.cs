/// <summary>
/// The result of an iOS purchase or restore (IOSPaymentManager): whether it went through, the
/// purchase id and the app store's product identifier.
/// </summary>
public delegate void OnIOSPaySuccess(bool ok, int purchaseId, string productIdentifier);
