using System.Collections.Generic;
namespace GoogleMobileAds.Common
{
	// The client for the custom native template ad.
	internal interface ICustomNativeTemplateClient
	{
		// Gets the template id.
		string GetTemplateId();

		// Gets the byte array of the specified asset.
		byte[] GetImageByteArray(string key);

		// Gets the list of asset names.
		List<string> GetAvailableAssetNames();

		// Gets the string value of the specified asset.
		string GetText(string key);

		// Performs the click action of the specified click action.
		void PerformClick(string assetName);

		// Records an impression.
		void RecordImpression();
	}
}
