/*
 * Callback for a completed in-app purchase, which receives the product's SKU string.
 */
namespace TorlaRa
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string SKU);
    }
}
