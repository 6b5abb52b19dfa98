namespace PurchaseManagement
{
    /// <summary>
    /// State of a purchase, as the "purchaseState" field of Google Play's purchase data holds it.
    /// </summary>
    public enum PurchaseState
    {
        Purchased = 0,
        Canceled = 1,
        Refunded = 2,
    }
}
