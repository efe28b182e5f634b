/*
 * Rotates a promotional list of other apps through one UI slot. Start picks a platform prefix,
 * clears the UI with refleshUI, and fetches a JSON array through ConnectApi. On success the text
 * is cached and parsed, and changeApp shows a new entry every seven seconds. setValue loads each
 * entry's icon from the local data folder when present, or downloads it and saves it there, and
 * check reveals the name and icon only once both a store URL and a texture exist. onClick opens
 * the store URL of the entry at the shared index.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AppList : MonoBehaviour {
	public static AppList Instance;
	private JSONArray jsonArr;
	private int index;
	private string url = "http://catalog.example/";
	private string storeUrl = string.Empty;
	private string appListJsonText = string.Empty;
	private string platform = string.Empty;

	void Awake() { Instance = this; }
	// Use this for initialization
	void Start () {
		// The Windows editor counts as Android and the macOS editor as iOS, so the keys read
		// become "androidID" or "iosID"; on any other platform the prefix stays empty.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
			platform = "android";
		} else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {
			platform = "ios";
		}
		refleshUI();
		if(Application.isMobilePlatform||Application.isEditor) {
			StartCoroutine(ConnectApi.Instance.req(url+"showlist-v1.json",null,(WWW www)=>{
				if(string.IsNullOrEmpty(www.error)&&!string.IsNullOrEmpty(www.text)){
					appListJsonText = www.text;
					setJson(www.text);
				}else{
					getJson();
				}
			}));
        }
		Debug.Log("icon start");
	}

	void getJson(){
		if(!string.IsNullOrEmpty(appListJsonText)){
			setJson(appListJsonText);
		}
	}

	void setJson(string text){
		jsonArr = JSON.Parse(text).AsArray;
		// Started by its string name so stopChangeApp can stop it with the matching
		// StopCoroutine("changeApp").
		StartCoroutine("changeApp");
	}

	IEnumerator changeApp(){
		int appIndex = 0;
		while(true){
			// Wraps past the last entry, so with 3 entries the order shown is 0, 1, 2, 0, 1 and so
			// on.
			if(appIndex>=jsonArr.Count){
				appIndex = 0;
			}
			var item = jsonArr[appIndex];
			// The entry for this app itself is skipped, but the seven-second wait still runs, so
			// the previous entry stays on screen twice as long.
			if(item[platform+"ID"].Value!=Application.identifier) {
				setValue(appIndex);
			}
			appIndex++;
			yield return new WaitForSeconds(7.0f);
		}
	}

	public void stopChangeApp() {
        if(Instance!=null) {
            StopCoroutine("changeApp");
        }
    }

	public void refleshUI(){
		storeUrl = string.Empty;
		if(AppListUI.Instance!=null) {
			AppListUI.Instance.appNameText.text = string.Empty;
			AppListUI.Instance.iconImage.texture = null;
			AppListUI.Instance.iconImage.enabled = false;
		}
	}

	public void setValue(int _index){
		index = _index;
		// An index out of range leaves storeUrl and the UI exactly as they were.
		if(jsonArr.Count>0&&index<jsonArr.Count) {
			storeUrl = jsonArr[index][platform+"StoreUrl"];
			string iconName = jsonArr[index][platform+"ID"]+".png";
			//icon
			if(ConnectApi.Instance.existsFile(iconName)) {
				string url = "file://"+ConnectApi.Instance.dataPath+iconName;
				StartCoroutine(ConnectApi.Instance.req(url,null,(WWW www) => {
					if(string.IsNullOrEmpty(www.error)&&www.texture!=null){
						if(AppListUI.Instance!=null) {
							AppListUI.Instance.iconImage.texture = www.texture;
						}
						check();
					}
				}));
			}else{
				StartCoroutine(ConnectApi.Instance.req(jsonArr[index]["iconUrl"],null,(WWW www) => {
					if(string.IsNullOrEmpty(www.error)&&www.texture!=null){
						if(AppListUI.Instance!=null) {
							AppListUI.Instance.iconImage.texture = www.texture;
						}
						ConnectApi.Instance.writeFile(iconName,www.bytes);
						check();
					}
				}));
			}
			
		}
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	void check(){
		if(AppListUI.Instance!=null) {
			if(!string.IsNullOrEmpty(storeUrl)&&AppListUI.Instance.iconImage.texture!=null) {
				AppListUI.Instance.appNameText.text = jsonArr[index]["name"];
				AppListUI.Instance.iconImage.enabled = true;
			}
		}
	}

	public void onClick() {
		if(!string.IsNullOrEmpty(storeUrl)) {
			string sendAction = platform+" "+jsonArr[index]["name"];
			SA.Analytics.Google.Manager.Client.SendScreenHit(sendAction);
			Application.OpenURL(storeUrl);
		}
	}
}
