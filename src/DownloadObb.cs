using UnityEngine;
using System.Collections;

public class DownloadObb : MonoBehaviour {
		
	private string expPath;
	private bool alreadyLogged;  
	private bool downloadStarted;

	private void Start () 
	{
		Debug.Log ("!!! START POINT");
		expPath = GooglePlayDownloader.GetExpansionFilePath ();
		
		// A null expansion path is only logged; execution continues and the path lookups below are
		// given null.
		if (expPath == null) 
		{
			Debug.Log ("Storage is not available!");
		}
		
		string mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
		string patchPath = GooglePlayDownloader.GetPatchOBBPath (expPath);
		
		if (mainPath != null) 
		{
			Debug.Log ("OBB was loaded");
			
			// A missing patch file is only logged and never stops the scene load.
			if(patchPath == null)
			{
				Debug.Log("Warning--1 !!! patchPath == null");
			}
			
			Application.LoadLevel("StartMenu");
			return;
		} 
		else 
		{
			Debug.Log ("start download process");
			
			if (mainPath == null) {
				if(patchPath != null)
				{
					Debug.Log("Warning--2 !!! patchPath != null");
				}
				
				GooglePlayDownloader.FetchOBB ();
				Debug.Log ("after fetch OBB");
				
				StartCoroutine(loadLevel());
				
			}
		}       
	}
	
	protected IEnumerator loadLevel () 
	{
		Debug.Log ("start coroutine");

		string mainPath = null;
		// The do-while waits half a second before its first check and keeps polling with no time
		// limit until a main path is returned.
		do 
		{
			yield return new WaitForSeconds (0.5f);
			Debug.Log ("try get main path");
			mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
		} while (mainPath == null);
		
		Debug.Log ("main path was detected");
		
		// downloadStarted is set before the first yield on the WWW request, marking that the cache
		// load has begun.
		if (!downloadStarted) 
		{
			downloadStarted = true;
			Debug.Log ("start loading from cash");
			
			string www_path = "file://" + mainPath;
			WWW www = WWW.LoadFromCacheOrDownload (www_path, 0);
			yield return www;
			
			Debug.Log ("Download from cash OK");
			
			// Both branches load StartMenu; the result only changes what gets logged.
			if (www.error == null) 
			{
				Debug.Log ("not error");
				Application.LoadLevel("StartMenu");
			} else
			{
				Debug.Log("load with error");
				Application.LoadLevel("StartMenu");
			}
			
		}
		else 
		{
			Debug.Log("download started = true, load level");
			Application.LoadLevel("StartMenu");
		}
	}
}
