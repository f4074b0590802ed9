/*
 * Talks to the platform's social service through UnityEngine.Social. Login authenticates the local
 * user, and ShowRank and ShowAchievement open its built-in screens. GameResult reports the saved
 * best score and completes each achievement whose total in the saved game data has reached its
 * threshold in Define. Login and every report only log their outcome.
 */
using UnityEngine;

/// <summary>
/// Sign-in, leaderboard and achievements through UnityEngine.Social.
/// </summary>
public class CloudMgr : XcSingleton<CloudMgr>
{
	public const string leaderboard_score			= "leaderboard_score";
	public const string achievement_kill_monster	= "achievement_kill_monster";
	public const string achievement_collect_gold	= "achievement_collect_gold";
	public const string achievement_score			= "achievement_score";
	public const string achievement_buy_car			= "achievement_buy_car";
	public const string achievement_buy_user		= "achievement_buy_user";
	public const string achievement_kill_car		= "achievement_kill_car";

	// Social 은 따로 준비할 것이 없다
	public void Init()
	{
	}

	public void Login()
	{
		Social.localUser.Authenticate(OnLogin);
	}

	public void ShowRank()
	{
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievement()
	{
		Social.ShowAchievementsUI();
	}

	/// <summary>
	/// Reports the best score, then completes each achievement whose total has reached its figure.
	/// </summary>
	public void GameResult()
	{
		GameDataManagement data = GameInfoMgr.Instance.gameData;
		Social.ReportScore(data.getScore, leaderboard_score, OnReport);

		// Each call sends every achievement already reached again, since nothing records which
		// were sent before. Progress 100 marks one complete.
		if (data.kill_monster >= Define.achievement_kill_monster)	Complete(achievement_kill_monster);
		if (data.collect_gold >= Define.achievement_collect_gold)	Complete(achievement_collect_gold);
		if (data.getScore >= Define.achievement_score)				Complete(achievement_score);
		if (data.GetHaveCar() >= Define.achievement_buy_car)		Complete(achievement_buy_car);
		if (data.GetHaveUser() >= Define.achievement_buy_user)		Complete(achievement_buy_user);
		if (data.kill_car >= Define.achievement_kill_car)			Complete(achievement_kill_car);
	}

	void Complete(string _id)
	{
		Social.ReportProgress(_id, 100.0, OnReport);
	}

	void OnLogin(bool _success)
	{
		Debug.Log("login : " + _success);
	}

	void OnReport(bool _success)
	{
		Debug.Log("report : " + _success);
	}
}
