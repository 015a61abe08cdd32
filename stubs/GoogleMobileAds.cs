// Stand-in for the Google Mobile Ads plug-in, an ad service: the two types that the client
// interfaces in src/GoogleMobileAds name. Nothing calls them and they show no ads.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class AdRequest
	{
	}
}
