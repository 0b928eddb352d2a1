// Stand-in for Unity's ads package (UnityEngine.Advertisements): no ad network. Ads are ready once initialized; a
// rewarded video with options reports result (Finished unless a test sets another) to its callback, and an ad
// without options is only announced.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		internal static ShowResult result = ShowResult.Finished;

		public static void Initialize(string gameId, bool testMode) { initialized = true; }

		public static bool IsReady(string placementId) { return initialized; }

		public static void Show(string placementId) { Console.WriteLine("ad shown: " + placementId); }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Console.WriteLine("ad shown: " + placementId);
			showOptions.resultCallback(result);
		}

		internal static void Reset() { initialized = false; result = ShowResult.Finished; }
	}
}
