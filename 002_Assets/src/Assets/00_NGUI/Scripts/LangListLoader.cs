/*
 * Loads a language settings file at start and shows only the language buttons it enables. The
 * coroutine downloads from PatchFileScript's header URI, or, when none is set, from
 * default_lang.txt resolved against the default base. It parses the text as a JSON dictionary of
 * strings and then runs cbLoadSettingInfo.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson2;


public class LangListLoader : MonoBehaviour {

	public GameObject EnLayer;
	public GameObject KrLayer;
	public GameObject ThLayer;
	public GameObject TwLayer;
	
	
	
	private string jsonHeader = string.Empty;

	private IDictionary<string, string> lang_dic = new Dictionary<string, string> ();
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(_StartProgress(0));
	}
	
	IEnumerator _StartProgress(int retryCount)
	{
		Uri uri;

		if(PatchFileScript.baseHeaderUris == null)
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				uri = new Uri(PatchFileScript.defaultBaseHeaderUris, "default_lang.txt");
			}	
			else
			{
				uri = new Uri(PatchFileScript.defaultBaseHeaderUris, "default_lang.txt");
			}	
		}
		else
		{
			uri = PatchFileScript.baseHeaderUris;
		}

		
		Debug.Log(uri.AbsoluteUri);
		
		
		WWW www = new WWW(uri.AbsoluteUri);
		
		yield return www;
		
		if(string.IsNullOrEmpty(www.error) == false)
		{
			UnityEngine.Debug.Log(www.error);
		}
		else
		{
			UnityEngine.Debug.Log(www.text);
		}		
		
		// Empty text, as after a failed download, leaves the layers as they are.
		if(string.IsNullOrEmpty(www.text) == false)
		{
			lang_dic = JsonMapper.ToObject<Dictionary<string,string>>(www.text);
			cbLoadSettingInfo();
		}
		
	}
	

	
	void cbLoadSettingInfo()
	{
		setDP (ThLayer, "USE_LANG_TH");
		setDP (KrLayer, "USE_LANG_KO");			
		setDP (TwLayer, "USE_LANG_ZH_TW");		
		setDP (EnLayer, "USE_LANG_EN");
	}

	void setDP(GameObject l, string k)
	{
		l.SetActive(false);
		// A layer shows only when its key exists with the value Y; for example, USE_LANG_KO set to
		// N or missing hides KrLayer.
		if (lang_dic.ContainsKey (k)) {
			l.SetActive (lang_dic [k] == "Y");
		}

	}
	
	
}
