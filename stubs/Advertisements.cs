// Stand-in for the ad service (UnityEngine.Advertisements): ready once initialised, and a shown ad
// finishes at once. Nothing is fetched or displayed.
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
		static bool isInitialized;

		public static void Initialize(string gameId) => isInitialized = true;

		/// <summary>A null zone is the default one.</summary>
		public static bool IsReady(string zoneId) => isInitialized;

		public static void Show(string zoneId, ShowOptions options = null)
		{
			Debug.Log("Ad shown: " + (zoneId ?? "default"));
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
