namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Represents the result of an InApp purchase.
	/// </summary>
	public interface IInAppPurchaseResult
	{
		/// <summary>
		/// SKU of the item bought.
		/// </summary>
		string ProductId { get; }

		/// <summary>
		/// Completes handling of this purchase result.
		/// </summary>
		void FinishPurchase();
	}
}
