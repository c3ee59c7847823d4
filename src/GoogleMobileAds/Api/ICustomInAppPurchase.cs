namespace GoogleMobileAds.Api
{
    // Possible outcomes of an attempted purchase.
    public enum PurchaseResolutionType
    {
        // Purchase failed
        Failure,
        // Purchase was successful
        Success,
        // Purchase was cancelled
        Cancelled,
        // Invalid product ID
        InvalidProduct,
    }

    // An inapp purchase, custom in this case means your application will implement
    // the purchase protocol. If you do not use this attribute(and interface) your
    // application will use the platform defaults.
    //
    // This means you application must handle purchase request and processing.
    //
    // In the case of Google Play this means that OnInAppPurchaseRequested will be
    // called once the purchase button is clicked in AdMob with an object that
    // implements this interface. Once you are done processing, you must pass the
    // resolution to the purchase through the RecordResolution(PurchaseResoltion type)
    // method.
    //
    // Please see the links for more details on custom purchase in each platform.
    // Android
    // http://developer.android.com/google/play/billing/billing_best_practices.html
    //
    public interface ICustomInAppPurchase
    {
        // This should be the item identifier which will be used to set purchased items
        // as consumed, depending on our back-end.
        string ProductId { get; }
        // Record the result of the purchase/
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
