//Advertising Sample code

using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.Advertisements;
using System.Text;
using System.Collections.Generic;

using System.IO;

public delegate void OnCallbackSuccess(bool _success);

public class Advertising : MonoBehaviour {
	Dictionary<string,string> m_config;
	Dictionary<string,string> m_defaultConfig;
	OnCallbackSuccess m_callbackSuccess;

	// Create the single instance.
	private static Advertising instance;

	public static Advertising Instance {
		get {
			if (instance == null) {
				instance = new GameObject().AddComponent<Advertising>();
				instance.gameObject.name = "Advertising";
				instance.Load();
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	string gameId = "YOUR_GAME_ID";
	string placementId = "rewardedVideo";
	string m_crossPromoURL = "https://promo.example/app-promotion/escape-logan-estate/";

	private Advertising() {
	}

	private void Load() {
		if (Advertisement.isSupported){
			Advertisement.Initialize(gameId, true);

		}

		// Default in-app promo assets
		m_defaultConfig = new Dictionary<string,string>();
		m_defaultConfig["url-start-appstore"] = "https://itunes.apple.com/us/app/escape-machine-city/idAPP_STORE_ID?ls=1&mt=8";
		m_defaultConfig["url-end-appstore"] = "https://itunes.apple.com/us/app/escape-machine-city/idAPP_STORE_ID?ls=1&mt=8";
		m_defaultConfig["url-start-googleplay"] = "https://play.google.com/store/apps/details?id=com.example.escapemachinecity";
		m_defaultConfig["url-end-googleplay"] = "https://play.google.com/store/apps/details?id=com.example.escapemachinecity";
		m_defaultConfig["url-start-amazon"] = "amzn://apps/android?p=com.example.escapemachinecity";
		m_defaultConfig["url-end-amazon"] = "amzn://apps/android?p=com.example.escapemachinecity";
		m_defaultConfig["image-frontscreen"] = "front";
		m_defaultConfig["image-endscreen"] = "end";
		m_defaultConfig["image-promo"] = string.Empty;
		m_defaultConfig["image-ad"] = string.Empty;
		m_defaultConfig["image-ad-level"] = string.Empty;

		string path = Path.Combine(Application.persistentDataPath, "config.yaml");
		Debug.Log("Config path: " + path);

		//load local cross promo config data
		if(System.IO.File.Exists(path)) {
			ParseConfigData(System.IO.File.ReadAllText(path), false);
		}

		//(re)load cross promo config data from server
		StartCoroutine(DownloadCrossPromoFromServer(m_crossPromoURL + "config.yaml"));
	}

	public void Initialize() {}

	IEnumerator DownloadCrossPromoFromServer(string _url) {
		Utils.Log("DownloadCrossPromoConfig: " + _url);
		WWW configDownload = new WWW(_url);
		yield return configDownload;

		if (configDownload.error != null && configDownload.error.Length > 0) {
			Utils.Log("Config Download Error(" + _url + "): " + configDownload.error);
		} else {
			string sConfigDownload = Encoding.UTF8.GetString(configDownload.bytes, 0, configDownload.bytes.Length);
			Utils.Log("Config downloaded: " + sConfigDownload);

			ParseConfigData(sConfigDownload, true);
		}
	}

	void ParseConfigData(string _data,bool _save=true) {
		if (_data == null || _data.Length == 0) {
			Utils.Log("Config data empty!");
			return;
		}

		string[] values = _data.Split('\n');
		m_config = new Dictionary<string,string>();

		foreach(string value in values){
			if(value.Length > 0){
				int idx = value.IndexOf(':');
				if (idx < 0) {
					continue;
				}
				string key = value.Substring(0, idx);
				string data = value.Substring(idx+1);

				//Cleanup config data
				data = data.Replace("\"", string.Empty);
				data = data.Replace(" ", string.Empty);

				m_config[key] = data;
			}
		}

		//save config data locally
		if (_save) {
			System.IO.File.WriteAllText(Path.Combine(Application.persistentDataPath, "config.yaml"), _data);
		}
	}

	public string GetCrossPromoValue(string _key) {
		string value;
		if (m_config == null || !m_config.TryGetValue(_key, out value)) {
			return GetCrossPromoDefaultValue(_key);
		}

		return value;
	}

	public string GetCrossPromoImageURL(string _image) {
		return m_crossPromoURL + _image;
	}

	public int GetCrossPromoAdLevel() {
		string value = GetCrossPromoValue("image-ad-level");
		if (value == null || value.Length == 0) {
			return -1;
		}

		return int.Parse(value);
	}



	string GetStoreURLKey(string _key) {
		#if UNITY_IOS
		return _key + "-appstore";
		#elif UNITY_ANDROID
		#if UNITY_AMAZON
		return _key + "-amazon";
		#else
		return _key + "-googleplay";
		#endif
		#else
		return string.Empty;
		#endif
	}

	public string GetCrossPromoURL(string _key) {
		return GetCrossPromoValue(GetStoreURLKey(_key));
	}

	public string GetCrossPromoDefaultURL(string _key) {
		return GetCrossPromoDefaultValue(GetStoreURLKey(_key));
	}

	public string GetCrossPromoDefaultValue(string _key) {
		return m_defaultConfig[_key];
	}

	public Sprite GetCrossPromoDefaultImage(string _key) {
		string path = "crosspromo/" + GetCrossPromoDefaultValue(_key);
		return Resources.Load<Sprite>(path);
	}

	public void ShowAd(int _level, Transform _parent, OnCallbackSuccess _callback) {
		m_callbackSuccess = _callback;

		if (_level == GetCrossPromoAdLevel()) {
			GameObject o = Object.Instantiate(Resources.Load<GameObject>("prefabs/cross_promo"));
			o.transform.SetParent(_parent);
			o.GetComponent<CrossPromoScreen>().Initialize(delegate() {
				m_callbackSuccess(true);
				m_callbackSuccess = null;
			});
		} else if (Advertisement.IsReady ()) {
			Advertisement.Show(new ShowOptions { resultCallback = HandleShowResult });
		} else {
			m_callbackSuccess(false);
			m_callbackSuccess = null;
		}
	}

	public void ShowRewardedAd(OnCallbackSuccess _callback) {
		if (!Model.Instance.IsAdsEnabled()) {
			_callback(true);
			return;
		}

		m_callbackSuccess = _callback;

		if (Advertisement.IsReady (placementId)) {
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show(placementId, options);
		} else {
			// No Ad to play
			m_callbackSuccess(false);
			m_callbackSuccess = null;
		}
	}

	private void HandleShowResult (ShowResult result)
	{
		bool success = false;
		if (result == ShowResult.Finished) {
			Debug.Log ("Video completed - Offer a reward to the player");
			success = true;
		} else if (result == ShowResult.Skipped) {
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");

		} else if (result == ShowResult.Failed) {
			Debug.LogError ("Video failed to show");
		}

		if (m_callbackSuccess != null) {
			m_callbackSuccess (success);
			m_callbackSuccess = null;
		}
	}
}
