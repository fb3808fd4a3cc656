// Stand-in for the SelteMex ad SDK, which can't be had here: each call prints one line; no ad shows.
using System;

namespace SelteMex
{
	public static class MelrovikAds
	{
		public const int BannerTopLeftPosition = 0;

		public static void logScreen(string screenName) { Print("logScreen", screenName); }
		public static void getInterestitial(string placement) { Print("getInterestitial", placement); }
		public static void getBanner(string placement, int position, bool show) { Print("getBanner", placement, position, show); }
		public static void getExitAd(string placement) { Print("getExitAd", placement); }
		public static void onApplicationPause(bool pause) { Print("onApplicationPause", pause); }
		public static void onApplicationResume() { Print("onApplicationResume"); }
		public static void onApplicationQuit() { Print("onApplicationQuit"); }

		static void Print(string call, params object[] args)
		{
			Console.WriteLine("MelrovikAds." + call + "(" + string.Join(", ", args) + ")");
		}
	}
}
