/*
 * A singleton created on first access that survives scene loads. It holds the x positions of four
 * lanes and a play counter: OpenPlayScene increments the counter before loading, and OpenMainScene
 * resets it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameBaseMgr : MonoBehaviour
{
	public	int		playCount = 0;


	private float[] m_x_list = new float[4]{-2.1f, -0.7f, 0.7f, 2.1f}; 


	public	float	GetLine(int _index)
	{
		// Indexes of 4 or more fall back to the first lane at -2.1.
		if(_index >= m_x_list.Length)
			return m_x_list[0];
		return m_x_list[_index];
	}

	// 차선 수량
	public	int			getMaxLine	{get{return m_x_list.Length;}}

	private static GameBaseMgr ms_instance = null;
	public static GameBaseMgr Instance
	{
		get
		{
			// First access creates a GameObject named GameBaseMgr.
			if( null == ms_instance )
			{
				GameObject go = new GameObject("GameBaseMgr");
				ms_instance = go.AddComponent<GameBaseMgr>();
				DontDestroyOnLoad(go);
			}
			return ms_instance;
		}
	}
	
	public void OpenPlayScene()
	{
		Instance.playCount++;
		SceneManager.LoadScene("PlayScene");
	}

	public void OpenMainScene()
	{
		Instance.playCount = 0;
		SceneManager.LoadScene("MainScene");
	}
	
	void Awake()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
