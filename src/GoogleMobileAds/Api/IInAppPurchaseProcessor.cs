namespace GoogleMobileAds.Api
{
	/// <summary>
	/// A purchase handed to a custom processor, identified by its SKU.
	/// </summary>
	public interface ICustomInAppPurchase
	{
		/// <summary>
		/// Returns the SKU of this item.
		/// </summary>
		string ProductId { get; }

		/// <summary>
		/// Finalize handling for the purchase
		/// </summary>
		/// <param name="resolution">Param specifies whether user intent is to purchase, cancel, or report Invalid.</param>
		void RecordResolution(PurchaseResolutionType resolution);
	}

	/// <summary>
	/// Receives each purchase; its outcome is reported through RecordResolution with a
	/// PurchaseResolutionType.
	/// </summary>
	public interface ICustomInAppPurchaseProcessor
	{
		/// <summary>
		/// Start processing a transaction within the game.
		/// </summary>
		/// <param name="purchase">Purchase to be processed.</param>
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}
}
