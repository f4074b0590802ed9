using UnityEngine;

/// <summary>
/// Game tables, loaded once from Resources.
/// </summary>
public class TableMgr : XcSingleton<TableMgr>
{
	private StringTable m_stringTable = null;

	public StringTable stringTable { get { return m_stringTable; } }

	public void CheckLoad()
	{
		if (null != m_stringTable)
			return;
		m_stringTable = new StringTable("Table/StringTable");
	}
}
