using UnityEngine;

/// <summary>
/// Holds the saved game data, loaded once from PlayerPrefs.
/// </summary>
public class GameInfoMgr : XcSingleton<GameInfoMgr>
{
	private GameDataManagement m_gameData = null;

	public GameDataManagement gameData { get { return m_gameData; } }

	public void CheckLoad()
	{
		if (null != m_gameData)
			return;
		m_gameData = new GameDataManagement();
		m_gameData.Load();
	}
}
