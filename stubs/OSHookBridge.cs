// A stand-in for the bridge to the phone's ad banner: ads are not rebuilt here, so it only says
// that a banner would show.
public static class OSHookBridge
{
	public static void TryToShowBanner()
	{
		System.Console.WriteLine("banner: an ad banner would show here");
	}
}
