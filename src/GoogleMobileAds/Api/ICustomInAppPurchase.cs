namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the the type of purchase resolution.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure is 0, so an unset resolution reads as Failure.
        /// </summary>
        Failure = 0,
        Success = 1,
        Cancelled = 2,
        InvalidProduct = 3
    };

    /// <summary>
    /// Interface representing an Ad In-App Purchase base.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product id.
        /// </summary>
        /// <value>The product id.</value>
        string ProductId { get; }

        /// <summary>
        /// Record the purchase resolution.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
