/*
 * Keeps one AssetBundleManager component that loads AssetBundles from files, caches them by name
 * and downloads bundle files that are missing or changed. AssetBundleUpdateCheck fetches a JSON
 * list through Download_Data. JsonData_Callback compares each listed file's MD5 with the copy in
 * persistentDataPath, queues the names that differ in FIleList and clears jsondata to end the
 * wait. The coroutine then polls every 0.1 s and starts one Download_Data_ADB at a time, gated by
 * filedown. ABFile_Callback saves the bytes, loads the bundle and advances cnt. Start has to run
 * before any load, since it creates the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BestHTTP;

public class AssetBundleManager : MonoBehaviour
{
	// Dictionary. Can find AssetBundle.
	private Dictionary<string,AssetBundle> loadAssetBundle;
	/// <summary>
	/// One entry of the downloaded JSON list: a file name under persistentDataPath and its expected
	/// MD5 text.
	/// </summary>
	[Serializable]
	private class ABData
	{
		public string name;
		public string MD5;
		/// <summary>
		/// LitJson's mapper creates entries through this parameterless constructor and then fills
		/// the public fields.
		/// </summary>
		public ABData(){}
		public ABData(string name, string md5)
		{
			this.name = name;
			this.MD5 = md5;
		}
	}
	
	/// <summary>
	/// Holds the parsed list only while JsonData_Callback runs, and is cleared at its end.
	/// </summary>
	private List<ABData> ABDataList = new List<ABData>();
	
	/// <summary>
	/// Every downloaded bundle is registered under this single key, so once one is loaded,
	/// LoadAssetBundle returns early for each later file.
	/// </summary>
	public readonly string AssetBundleNameList = "lobbybg_img";
	
	/// <summary>
	/// Names still to download, filled by JsonData_Callback and read at index cnt, which
	/// ABFile_Callback advances after each file.
	/// </summary>
	private List<string> FIleList = new List<string>();
	private int cnt = 0;
	/// <summary>
	/// Stays true until JsonData_Callback finishes; if the list request fails, the callback never
	/// runs and AssetBundleUpdateCheck keeps waiting.
	/// </summary>
	private bool jsondata = true;
	/// <summary>
	/// True while no file download is in flight; it is cleared when one starts and set again by
	/// ABFile_Callback, so files are fetched one after another.
	/// </summary>
	private bool filedown = true;
	private delegate void onDownloadEnd();
	
	private onDownloadEnd downloadCallback;
	
	public string downloadListMD5 = string.Empty; //다운로드 JSON 파일의 MD5 정보 / OS별 분리
	public readonly string downloadListMD5_Android = "5212BFB90CFF19517CC5D246D49C4F68";
	public readonly string downloadListMD5_iOS = string.Empty;
	
	#region Instance
	private static AssetBundleManager _instance;
	
	/// <summary>
	/// Uses an existing component in the scene first, and only builds a new one when none exists;
	/// that path needs an object named DontDestroy, or .transform throws on the null from Find.
	/// </summary>
	public static AssetBundleManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<AssetBundleManager>();
				if (_instance == null)
				{
					GameObject go = new GameObject ("AssetBundleManager");
					Transform dodes = GameObject.Find ("DontDestroy").transform;
					go.transform.SetParent(dodes);
					_instance = go.AddComponent<AssetBundleManager> ();
				}
			}
			return _instance;
		}
	}
	#endregion

	// Use this for initialization
	void Start()
	{	
		if(loadAssetBundle == null){
			loadAssetBundle = new Dictionary<string, AssetBundle>();
		}
		
		// Any platform other than iOS, the editor included, uses the Android value.
		if (Application.platform == RuntimePlatform.Android) {
			this.downloadListMD5 = this.downloadListMD5_Android;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			this.downloadListMD5 = this.downloadListMD5_iOS;
		} else {
			this.downloadListMD5 = this.downloadListMD5_Android;
		}
	}

	public void MgrInit()
	{
		
	}
	
	
	#region Sync

	// Load AssetBundle file
	public void LoadAssetBundle(string assetName, string path)
	{
		// Exist AssetBundle
		if (loadAssetBundle.ContainsKey(assetName))
			return;
		
		// Check AssetBundle file
		if (!System.IO.File.Exists(path))
		{
			Debug.Log("===== AssetBundleManager - LoadAssetBundle -  " + System.IO.Path.GetFileName(path) + " File is not found =====");

			return;
		}
	
		// Load AssetBundle file
		AssetBundle bundle = AssetBundle.LoadFromFile(path);
		// LoadFromFile returns null for a file that is not a valid bundle; the null is still
		// stored, so the name counts as loaded and GetAssetImage returns null for it.
		Debug.Log("assetbundle is null? " + (bundle == null));
		// Save AssetBundle
		loadAssetBundle.Add(assetName, bundle);	
	}
	#endregion

	#region Async
	/// <summary>
	/// Checks the key and the file before starting the coroutine, so a missing file is logged
	/// rather than queued.
	/// </summary>
	public void LoadAssetBundleAsync(string assetName, string path)
	{
		if (loadAssetBundle.ContainsKey(assetName)){
			return;
		}
		
		if (!System.IO.File.Exists(path))
		{
			Debug.Log("===== AssetBundleManager - LoadAssetBundle_Async -  \"" + System.IO.Path.GetFileName(path) + "\" File is not found =====");
			
			return;
		}
		
		StartCoroutine(LoadAssetBundle_Async(assetName, path));
	}
	
	/// <summary>
	/// Checks the key again, because another load for the same name may have finished while this
	/// one was queued.
	/// </summary>
	public IEnumerator LoadAssetBundle_Async(string assetName, string path)
	{
		// Exist AssetBundle
		if (loadAssetBundle.ContainsKey(assetName)){
			yield break;
		}
		
		// Wait for cache
		while (!Caching.ready)
			yield return null;
		
		// Load AssetBundle file
		WWW www = WWW.LoadFromCacheOrDownload("file://" + path, 1);
		// Waits for the load started above; with cache version 1, a cached copy of this URL is
		// returned even after the file on disk changes.
		yield return www;
		
		// assetBundle is null when the load fails, and that null is stored just as in
		// LoadAssetBundle.
		AssetBundle bundle = www.assetBundle;
				
		// Save AssetBundle
		loadAssetBundle.Add(assetName, bundle);	
	}
	#endregion

	// UnLoad AssetBundle_List file
	public void UnLoad_AssetBundle()
	{
		// Unload(false) frees the bundle data but keeps assets already taken from it, such as
		// sprites returned by GetAssetImage.
		foreach(KeyValuePair<string,AssetBundle >a in loadAssetBundle){
			a.Value.Unload(false);
		}
		loadAssetBundle.Clear();
		// Only Start creates the dictionary again, so load and get calls made after this need it
		// rebuilt first.
		loadAssetBundle = null;
	}


	// Get Sprite image
	public Sprite GetAssetImage(string assetName, string spriteName)
	{
		// Returns null when the name was never loaded, when its stored bundle is null, or when the
		// bundle has no Sprite with that name.
		AssetBundle bundle = null;

		// Check AssetBundle label from Dictionary
		if (loadAssetBundle.ContainsKey(assetName))
		{
			//넘져준 loadAssetBundle에 이름있는 에셋번들을찾아서 bundle에 셋팅
			bundle = loadAssetBundle[assetName];
		}
		else
		{
			Debug.Log("sprite null");
			return null;
		}

		Sprite obj = null;

		// Load AssetBundle file 에셋번들 사용
		if (bundle != null)
		{
			//Sprite 가져오는 부분
			obj = bundle.LoadAsset(spriteName, typeof(Sprite)) as Sprite;
		}

		return obj;
	}
	
	/// <summary>
	/// Tests only whether the file exists under persistentDataPath; unlike JsonData_Callback, it
	/// does not compare the MD5.
	/// </summary>
	public bool checkAssetBundleFile(string _assetName){
		bool check = false;
		if(!System.IO.File.Exists(Application.persistentDataPath+"/"+_assetName))
			check = false;
		else
			check = true;
		return check; 
	}

	public IEnumerator AssetBundleUpdateCheck(){
		string jsonurl = DorteRia.Define.c_url.BASE_ASSETBUNDLE_URL+GAME_DEFINE.ANDPATH+"/"+GAME_DEFINE.ANDJSON;
		StartCoroutine(Download_Data(jsonurl,this.JsonData_Callback));
		// Polls every 0.1 s until JsonData_Callback clears jsondata.
		while(jsondata){
			yield return new WaitForSeconds(0.1f);
		}
		// An empty list means every file matched its MD5, so nothing is downloaded.
		if(FIleList.Count <= 0) {
			yield break;
		}
		// cnt advances only in ABFile_Callback, so a failed download leaves filedown false and
		// this loop keeps waiting while the connection popup shows.
		while(FIleList.Count > cnt){
			if(filedown){
				string url = DorteRia.Define.c_url.BASE_ASSETBUNDLE_URL+GAME_DEFINE.ANDPATH+"/"+FIleList[cnt];
				StartCoroutine(Download_Data_ADB(url,this.ABFile_Callback));
				filedown = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
		// Empties the queue and reopens the download gate once every queued file has been handled.
		FIleList.Clear();
		filedown = true;
		cnt++;
	}
		
	/// <summary>
	/// Same flow as Download_Data, but it reports progress to the title gauge and does not log an
	/// unsuccessful response before showing the popup.
	/// </summary>
	IEnumerator Download_Data_ADB(string url, System.Action<HTTPRequest> result)
	{
		string status = string.Empty;
		HTTPRequest request = new HTTPRequest(new Uri(url));
		request.OnProgress = OnDownloadProgress_ADB;
		request.Send();
		int errorstate = 0;
		while (request.State < HTTPRequestStates.Finished)
		{
			yield return null;
		}

		switch (request.State)
		{			
				case HTTPRequestStates.Finished:
				if (request.Response.IsSuccess)
				{

					// The callback runs only for a successful response; every other outcome sets
					// errorstate instead.
					result.Invoke(request);
				}
				else
				{
					status = "333Request Finished with Error! " + (request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception");
					errorstate = 1;
				}
				break;
				
				// ERROR !!!
				case HTTPRequestStates.Error:
				status = "444Request Finished with Error! " + (request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception");
				Debug.LogError(status);
				errorstate = 1;
				break;
				
				case HTTPRequestStates.Aborted:
				status = "Request Aborted!";
				Debug.LogWarning(status);
				errorstate = 1;
				break;
				
				case HTTPRequestStates.ConnectionTimedOut:
				status = "Connection Timed Out!";
				Debug.LogError(status);
				errorstate = 1;
				break;
				
				case HTTPRequestStates.TimedOut:
				status = "Processing the request Timed Out!";
				Debug.LogError(status);
				errorstate = 1;
				break;
		}
		
		if(errorstate == 1)
		{
			// Needs an active object named ConnetLostPopup with that component, and makes the same
			// call for every kind of failure.
			GameObject.Find("ConnetLostPopup").GetComponent<ConnetLostPopup>().ShowPopUp(1);
		}
	}
	
	/// <summary>
	/// Sends the request with BestHTTP, yields each frame until it ends, then passes it to result
	/// or shows the connection-lost popup.
	/// </summary>
	IEnumerator Download_Data(string url, System.Action<HTTPRequest> result)
	{
		string status = string.Empty;
		Debug.Log("url : "+url);
		HTTPRequest request = new HTTPRequest(new Uri(url));
		request.OnProgress = OnDownloadProgress;
		request.Send();
		int errorstate = 0;
		// HTTPRequestStates values from Finished onward are terminal, so this loop waits one frame
		// at a time until the request ends.
		while (request.State < HTTPRequestStates.Finished)
		{
			yield return null;
		}

		switch (request.State)
		{			
				case HTTPRequestStates.Finished:
				if (request.Response.IsSuccess)
				{

					result.Invoke(request);
				}
				else
				{
					status = "111Request Finished with Error! " + (request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception");
					Debug.Log("NetMgr : 에러 : "+status);
					errorstate = 1;
				}
				break;
				
				// ERROR !!!
				case HTTPRequestStates.Error:
				status = "222Request Finished with Error! " + (request.Exception != null ? (request.Exception.Message + "\n" + request.Exception.StackTrace) : "No Exception");
				Debug.LogError(status);
				errorstate = 1;
				break;
				
				case HTTPRequestStates.Aborted:
				status = "Request Aborted!";
				Debug.LogWarning(status);
				errorstate = 1;
				break;
				
				case HTTPRequestStates.ConnectionTimedOut:
				status = "Connection Timed Out!";
				Debug.LogError(status);
				errorstate = 1;
				break;
				
				case HTTPRequestStates.TimedOut:
				status = "Processing the request Timed Out!";
				Debug.LogError(status);
				errorstate = 1;
				break;
		}
		
		if(errorstate == 1)
		{
			GameObject.Find("ConnetLostPopup").GetComponent<ConnetLostPopup>().ShowPopUp(1);
		}
	}
	void OnDownloadProgress(HTTPRequest request, int downloaded, int length)
	{
		float progressPercent = (downloaded / (float)length) * 100;
	}
	
	/// <summary>
	/// Turns bytes received into a percentage for the text, for example 512 of 2048 gives 25.00%,
	/// then back into a 0 to 1 fraction (0.25) for the gauge's X scale; a length of 0 gives NaN or
	/// infinity instead of throwing.
	/// </summary>
	void OnDownloadProgress_ADB(HTTPRequest request, int downloaded, int length)
	{
		float progressPercent = (downloaded / (float)length) * 100;
		GameObject.Find("Title").GetComponent<MainTitle>()._guageUINumText.GetComponent<tk2dTextMesh>().text = progressPercent.ToString("F2") +"%";
		progressPercent /= 100;
		GameObject.Find("Title").GetComponent<MainTitle>()._guageUIImage.GetComponent<tk2dSlicedSprite>().scale = new Vector3(progressPercent,1,1);
	}

	public void JsonData_Callback(HTTPRequest data){
		ABDataList = LitJson.JsonMapper.ToObject<List<ABData>>(data.Response.DataAsText);
		
		for(int i=0;i<ABDataList.Count;i++){
			if(!System.IO.File.Exists(Application.persistentDataPath+"/"+ABDataList[i].name)){
				FIleList.Add(ABDataList[i].name);
			}else{
				string filemd5 = MD5Checker.GetMD5OfFile(Application.persistentDataPath+"/"+ABDataList[i].name);
				// Equals is ordinal and case-sensitive, so the list must carry uppercase hex to
				// match GetMD5OfFile.
				if(!filemd5.Equals(ABDataList[i].MD5)){
					FIleList.Add(ABDataList[i].name);
				} 
			}
		}
		ABDataList.Clear();
		jsondata = false;
		
	}
	
	public void ABFile_Callback(HTTPRequest data){
		// The old copy is deleted first because FileSave opens with CreateNew, which throws if the
		// file already exists.
		System.IO.File.Delete(Application.persistentDataPath+"/"+FIleList[cnt]);
		if(!System.IO.File.Exists(Application.persistentDataPath+"/"+FIleList[cnt])){
			s_util.FileSave(FIleList[cnt],data.Response.Data);
			GameObject.Find("Title").GetComponent<MainTitle>().initButton();
			// Loads under the shared AssetBundleNameList key, so only the first bundle handled is
			// kept in the dictionary.
			LoadAssetBundle(AssetBundleNameList,Application.persistentDataPath+"/"+FIleList[cnt]);
		}else{
			Debug.Log("===== AssetBundleManager - ABFile_Callback - already "+FIleList[cnt]+" file exist");
		}
        // Runs only after a successful download; it reopens the gate and moves to the next name so
        // the polling loop can start it.
        filedown = true;
        cnt++;
    }
}
