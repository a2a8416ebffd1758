namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Gender values to be provided to advertisers.
	/// </summary>
	public enum Gender
	{
		/// <summary>
		/// Unknown is first, so it is default(Gender), 0.
		/// </summary>
		Unknown,

		Male,

		Female
	}
}
