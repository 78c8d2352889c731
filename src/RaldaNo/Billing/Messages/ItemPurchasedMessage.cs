/*
 * Carries the product ID of a purchase the store has confirmed as paid.
 */
namespace RaldaNo.Billing.Messages
{
    using RaldaNo.Messaging;

    public class ItemPurchasedMessage : BaseMessage
    {
        public readonly string ProductID;

        public ItemPurchasedMessage(string productID)
        {
            this.ProductID = productID;
        }//--------------------------------------------------------------------------------------
    }
}
