/*
 * Checks one startup from a fresh state: services and tables are ready during the intro, then the
 * main scene loads with no errors.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Xunit;

public class StartTests
{
	[Fact]
	public void IntroLoadsTheGameStartsTheServicesAndOpensTheMenu()
	{
		Game.Fresh();
		Program.Start();
		// These checks run one second in, while the intro scene still shows.
		Game.Wait(1f);
		Assert.Equal("IntroScene", Engine.sceneName);
		Assert.NotNull(TableMgr.Instance.stringTable);
		Assert.True(Social.localUser.authenticated);
		Assert.True(AndroidInAppPurchaseManager.Client.IsConnected);
		Assert.Equal("0000000", Advertisement.gameId);
		Assert.True(Analytics.enabled);

		// This brings the total wait to 4.5 seconds.
		Game.Wait(3.5f);
		Assert.Equal("MainScene", Engine.sceneName);
		Game.NoErrors();
	}
}
