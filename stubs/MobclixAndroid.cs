// Stand-in for the Mobclix ad service's plug-in (not its code): there is no ad network here, so a
// request shows no ad.
public static class MobclixAndroid
{
	public static void requestAndDisplayFullScreenAd()
	{
	}
}
