/*
 * Keeps one persistent component that asks the store for purchases and sends an
 * ItemPurchasedMessage for each one the store answers as paid; BuyProductId does nothing while
 * IsActive is false.
 */
namespace RaldaNo.Billing.Components
{
    using UnityEngine;
    using AppStore;
    using RaldaNo.Billing.Messages;
    using RaldaNo.GameObjects.Components;
    using RaldaNo.Messaging;

    [AddComponentMenu("RaldaNo/Billing/PaymentManager")]
    public class PaymentManager : SingletonPersistant<PaymentManager>
    {
        public static void BuyProductId(string productId)
        {
            if (PaymentManager.IsActive == false) return;
            Store.Current.Purchase(productId, paid =>
            {
                if (paid)
                {
                    Messenger.Send(new ItemPurchasedMessage(productId));
                }
            });
        }//--------------------------------------------------------------------------------------
    }
}
