// Stand-in for the Together TGSDK ad SDK: no real ad is fetched or shown. An ad counts as ready once
// the SDK is initialized and an ad preloaded; showing one only says so on stderr.
using System;

namespace Together
{
	public static class TGSDK
	{
		private static bool initialized;
		private static bool preloaded;

		public static void Initialize(string appId)
		{
			initialized = true;
		}

		public static void PreloadAd()
		{
			preloaded = initialized;
		}

		public static bool CouldShowAd(string sceneId)
		{
			return initialized && preloaded;
		}

		public static void ShowAd(string sceneId)
		{
			Console.Error.WriteLine("[ad] an ad was shown for " + sceneId);
		}
	}
}
