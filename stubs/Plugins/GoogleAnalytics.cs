// Stand-in for the Google Analytics plug-in: prints the screen that is logged.
using UnityEngine;

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string title)
	{
		Debug.Log("GoogleAnalytics: " + title);
	}
}
