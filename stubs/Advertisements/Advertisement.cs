// Stand-in for the ad network: no video is shown; a show reports its result to the callback at once.
// The result is "finished" unless a test sets another one for the next show.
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
		/// <summary>The result of the next show only; then finished again.</summary>
		public static ShowResult nextResult = ShowResult.Finished;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = nextResult;
			nextResult = ShowResult.Finished;
			showOptions.resultCallback?.Invoke(result);
		}
	}
}
