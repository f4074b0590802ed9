/*
 * Pairs a spreadsheet path with a save callback and a per-sheet load callback that receives each
 * sheet's rows as dictionaries keyed by column.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class TableXlsData
{
	public string xlsPath;

	public LoadType		load;
	public UnityAction	save;
	public delegate void LoadType( string _sheetName, List<Dictionary<string, string>> _data );

	public TableXlsData( string _path, LoadType _load, UnityAction _save )
	{
		xlsPath = _path;
		load = _load;
		save = _save;
	}
}
