using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Saved data kept as one JSON object in PlayerPrefs under the save key.
/// </summary>
public class InfoManagement
{
	protected Dictionary<string, object>	m_jsonData	= new Dictionary<string, object>();
	private string							m_saveKey;
	public	int								version		= 1;

	public InfoManagement(string _saveKey)
	{
		m_saveKey = _saveKey;
	}

	public virtual Dictionary<string, object> GetData()
	{
		return m_jsonData;
	}

	public virtual void SetData(Dictionary<string, object> _data)
	{
	}

	public virtual void Init()
	{
	}

	// 저장된 데이터가 없으면 null (신규 유저)
	public void Load()
	{
		string json = PlayerPrefs.GetString(m_saveKey, string.Empty);
		if (string.IsNullOrEmpty(json))
		{
			SetData(null);
			return;
		}
		SetData(JsonConvert.DeserializeObject<Dictionary<string, object>>(json));
	}

	public void Save()
	{
		PlayerPrefs.SetString(m_saveKey, JsonConvert.SerializeObject(GetData()));
		PlayerPrefs.Save();
	}
}
