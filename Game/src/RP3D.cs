/*
 * Shared constants and helpers, plus plain ranking record and list types. GetThemeUtubeURL returns
 * null for an index outside its list, and both LoadTextures overloads fill a caller-supplied array
 * from Resources, building each name from its index.
 */
using System.Collections.Generic;
using UnityEngine;

public class RP3D
{
	public const string URL_FACEBOOK = "https://social.example/parking-game";
	public const string URL_Original = "https://store.example/apps/details?id=parking-game";

	// theme
	public const int themeSize = 3;
	public const int themeTitleSize = 3;

	public const int commingSoonTheme = 3;
	public const int commingSoonStage = 31;
	
	static string[] themeUtubeList = {
		"https://video.example/watch?v=theme0",
		"https://video.example/watch?v=theme1"
	};

	public static string GetThemeUtubeURL(int theme)
	{
		if (theme < 0 || themeUtubeList.Length <= theme)
			return null;

		return themeUtubeList[theme];
	}

	#region texture

	/// <summary>
	/// Loads name+i for i from 0 to count-1, so "tex" with count 2 loads "tex0" and "tex1". The
	/// array needs at least count slots, and a missing resource leaves null in its slot.
	/// </summary>
	public static void LoadTextures(Texture[] textures, int count, string name)
	{

		for (int i = 0; i < count; i++)
			textures[i] = (Texture2D)Resources.Load(name + i, typeof(Texture2D));
	}
	
	/// <summary>
	/// Builds each name with string.Format instead, so the format "img{0:D2}" gives "img00",
	/// "img01" and so on.
	/// </summary>
	public static void LoadTextures(Texture[] textures, string format, int count)
	{
		
		for (int i = 0; i < count; i++)
			textures[i] = (Texture2D)Resources.Load(string.Format(format, i), typeof(Texture2D));
	}
	#endregion
}

public class RankData
{
	public int rank;
	public string id;
	public int medals;
	public int totalLapTime;

	public RankData(int r, string i, int m, int t)
	{
		rank = r;
		id = i;
		medals = m;
		totalLapTime = t;
	}

	public override string ToString()
	{
		return "rank : " + rank + ", id : " + id + ", medals : " + medals + ", TotalLapTime : " + totalLapTime;
	}
}

public class RankManager
{
	/// <summary>
	/// GetRankData returns this list itself, so callers see and can change it. Entries stay in the
	/// order they were added.
	/// </summary>
	List<RankData> rankDatas;

	public RankManager()
	{
		rankDatas = new List<RankData>();
	}

	public void Add(RankData data)
	{
		rankDatas.Add(data);
	}

	public List<RankData> GetRankData()
	{
		return rankDatas;
	}
}
