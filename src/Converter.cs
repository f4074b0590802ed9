using System;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// Reads a table or save value as T; a missing key gives the default.
/// </summary>
public class Converter
{
	public static T Get<T>(Dictionary<string, object> _data, string _key, T _default)
	{
		object value;
		if (!_data.TryGetValue(_key, out value))
			return _default;
		return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}

	public static T Get<T>(Dictionary<string, string> _data, string _key)
	{
		string value;
		if (!_data.TryGetValue(_key, out value))
			return default(T);
		return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}
}
