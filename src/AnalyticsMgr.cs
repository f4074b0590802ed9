using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Sends the play figures of each run as a custom analytics event.
/// </summary>
public class AnalyticsMgr : XcSingleton<AnalyticsMgr>
{
	public const string event_gameplay = "gameplay";

	public void Init()
	{
		Analytics.enabled = true;
	}

	public void SendGamePlay()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("score", UIPlayDlg.instance.score);
		data.Add("gold", UIPlayDlg.instance.gold);
		data.Add("killMonster", UIPlayDlg.instance.killMonster);
		data.Add("playCount", GameBaseMgr.Instance.playCount);
		Analytics.CustomEvent(event_gameplay, data);
	}
}
