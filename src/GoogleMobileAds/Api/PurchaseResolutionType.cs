namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Determines whether to call finishPurchase()
	/// </summary>
	public enum PurchaseResolutionType
	{
		/// <summary>
		/// Failure is first, so it is the default value, 0.
		/// </summary>
		Failure,
		Success,
		Cancelled,
		InvalidProduct,
	}
}
