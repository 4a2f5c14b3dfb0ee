using System.Collections.Generic;

/// <summary>
/// Holds the config's Key=Value lines.
/// </summary>
public class ConfigDataManager
{
	Dictionary<string, string> data = new Dictionary<string, string>();

	public void SetData(string text)
	{
		data.Clear();
		foreach (string line in text.Split('\n'))
		{
			int index = line.IndexOf('=');
			if (0 < index)
				data[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
		}
	}

	/// <summary>
	/// "" when the key is absent.
	/// </summary>
	public string GetData(string key)
	{
		string value;
		if (data.TryGetValue(key, out value))
			return value;
		return "";
	}
}
