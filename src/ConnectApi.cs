using System;
using System.Collections;
using UnityEngine;

public class ConnectApi : MonoBehaviour {
	public static ConnectApi Instance;
	public string dataPath;
	public delegate void CallbackText(WWW www);

	void Awake () {
		CheckInit();
		DontDestroyOnLoad(gameObject);
        
        dataPath = Application.persistentDataPath+"/Data/";
		if(!System.IO.Directory.Exists(dataPath)) {
			System.IO.Directory.CreateDirectory(dataPath);
		}
	}

	void OnEnable() {
		CheckInit();
	}

	private void CheckInit() {
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
			return;
		}
	}

	public void reqStartCoroutine(string strUrl,WWWForm form,CallbackText call) {
		StartCoroutine(Instance.req(strUrl,form,(WWW www) => {
			call(www);
		}));
	}

	public IEnumerator req(string strUrl,WWWForm form,CallbackText call) {
		WWW www = null;
		if (form == null) {
			www = new WWW(strUrl);
		} else {
			www = new WWW(strUrl, form);
		}
		yield return www;
		call(www);
	}

	public void readFile(string fileName,CallbackText call) {
		// This overload appends ".png" itself and calls back with null when the load reports an
		// error.
		StartCoroutine(Instance.req("file://"+Instance.dataPath+fileName+".png",null,(WWW www) => {
			if(www.error==null){
				call(www);
			}else{
				call(null);
			}
		}));
	}

	public void writeFile(string fileName,byte[] data) {
		System.IO.File.WriteAllBytes(dataPath+fileName,data);
	}

	public byte[] readFile(string fileName) {
		return System.IO.File.ReadAllBytes(dataPath+fileName);
	}

	public bool existsFile(string fileName) {
		return System.IO.File.Exists(dataPath+fileName);
	}

	public string ToTitleCase(string stringToConvert) {
		// Uppercases only the first character, so "abc" becomes "Abc"; an empty string is returned
		// unchanged.
		return 0 < stringToConvert.Length ? stringToConvert[0].ToString().ToUpper() + stringToConvert.Substring(1) : stringToConvert;
	}
}
