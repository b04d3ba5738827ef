using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows rewarded videos. The first instance survives scene loads; later copies remove themselves.
/// </summary>
public class AdsController : MonoBehaviour
{
	private const string RewardedPlacement = "rewardedVideo";

	private static AdsController _this;

	public static AdsController This
	{
		get { return _this; }
	}

	private void Awake()
	{
		if (_this != null)
		{
			Destroy(gameObject);
			return;
		}

		_this = this;
		DontDestroyOnLoad(_this);
	}

	/// <summary>
	/// The reward runs only for a video watched to the end; a skipped or failed one gives nothing.
	/// </summary>
	public void API_ShowRewardedVideo(Action onFinished)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = (ShowResult result) =>
		{
			if (result == ShowResult.Finished)
			{
				onFinished();
			}
			else
			{
				Debug.Log("Rewarded video: " + result);
			}
		};
		Advertisement.Show(RewardedPlacement, options);
	}
}
