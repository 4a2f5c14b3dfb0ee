/*
 * Downloads a scene bundle from a fixed server into the app's persistent data folder, reports
 * progress while the download runs, and checks for or deletes the saved file. DownloadScenes and
 * Delete add .unity3d to the scene name, but ExistFile takes the full file name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class AssetBundleManager : MonoBehaviour
{
	const string URL_RESOURCE = "http://www.gameserver.example/RP3D/RP3DCappuccino/";

	WWW www;

	/// <summary>
	/// Fetches name.unity3d, stores it under persistentDataPath and calls back with null or the error.
	/// </summary>
	public IEnumerator DownloadScenes(string name, Action<string> callback)
	{
		www = new WWW(URL_RESOURCE + name + ".unity3d");
		yield return www;

		string error = www.error;
		if (error == null)
			File.WriteAllBytes(FilePath(name + ".unity3d"), www.bytes);
		// Once www is cleared, GetDownloadRatio returns 0 again, whether the download succeeded or
		// failed.
		www = null;

		callback(error);
	}

	public float GetDownloadRatio()
	{
		if (www == null)
			return 0;
		return www.progress;
	}

	public bool ExistFile(string fileName)
	{
		return File.Exists(FilePath(fileName));
	}

	public void Delete(string name)
	{
		if (ExistFile(name + ".unity3d"))
			File.Delete(FilePath(name + ".unity3d"));
	}

	string FilePath(string fileName)
	{
		return Path.Combine(Application.persistentDataPath, fileName);
	}
}
