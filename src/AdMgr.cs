/*
 * Wraps the engine's ads service. Init hands it the game id. ShowAds plays the rewarded placement,
 * and its callback credits gold. OpenPopup plays the plain video with no callback. The banner is
 * shown and hidden on its own placement.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Video ads (rewarded and plain) and the banner.
/// </summary>
public class AdMgr : XcSingleton<AdMgr>
{
	public const string game_id				= "0000000";
	public const string placement_reward	= "rewardedVideo";
	public const string placement_video		= "video";
	public const string placement_banner	= "banner";

	public void Init()
	{
		Advertisement.Initialize(game_id);
	}

	// 끝까지 본 보상 광고는 골드를 준다
	public void ShowAds()
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = OnReward;
		Advertisement.Show(placement_reward, options);
	}

	void OnReward(ShowResult _result)
	{
		// A skipped or failed video gives nothing. Finished ones add the reward and save at once.
		if (ShowResult.Finished != _result)
			return;
		GameInfoMgr.Instance.gameData.AddGold(Define.reward_gold);
		GameInfoMgr.Instance.gameData.Save();
	}

	public void OpenBanner()
	{
		Advertisement.Banner.Show(placement_banner);
	}

	public void CloseBanner()
	{
		Advertisement.Banner.Hide();
	}

	public void OpenPopup()
	{
		Advertisement.Show(placement_video);
	}
}
