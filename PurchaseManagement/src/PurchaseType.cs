namespace PurchaseManagement
{
    /// <summary>
    /// Purchase types of the products.
    /// </summary>
    public enum PurchaseType
    {
        /// <summary>
        /// Specifies the unknown purchase item. Should not be used when  purchased.
        /// </summary>
        Unknown,

        /// <summary>
        /// Specifies a product that can be purchased but only once per user. Inventory tracking not required.
        /// </summary>
        NonConsumable,

        /// <summary>
        /// Specifies and consumable product that can be bought multiple times and the inventory should be monitored for the user.
        /// </summary>
        Consumable,

        /// <summary>
        /// Specifies a subscription type of the product.
        /// </summary>
        Subscription,
    }
}
