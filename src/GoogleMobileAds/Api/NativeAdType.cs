namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Native ad types.
	/// </summary>
	public enum NativeAdType
	{
		/// <summary>
		/// A custom native template ad.
		/// Currently this is the only supported native ad type in the plugin.
		/// </summary>
		CustomTemplate
	}
}
