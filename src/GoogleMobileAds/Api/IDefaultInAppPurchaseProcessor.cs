namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Defines the interface with which one can process the successful purchase of an 
	/// InApp item.
	/// </summary>
	public interface IDefaultInAppPurchaseProcessor
	{
		/// <summary>
		/// Called when the IInAppPurchase encounters a successful purchase.
		/// </summary>
		/// <param name="result">Purchase which has been successfully purchased.</param>
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

		/// <summary>
		/// Returns whether the item can be successfully processed using this processer.
		/// </summary>
		/// <param name="sku">SKU corresponding to the item to be tracked.</param>
		bool IsValidPurchase(string sku);

		/// <summary>
		/// Returns the public key for Billing on Android using which purchase signatures can
		/// be verified.
		/// </summary>
		string AndroidPublicKey { get; }
	}
}
