/*
 * Fetches a table of string settings from the server and answers lookups from it, and can also
 * request one key's value on its own. Call B with an Action first; gik only finds keys once that
 * callback has fired.
 */
using System.Collections.Generic;
using LitJson2;
using System;

using UnityEngine;

namespace A
{
	public sealed class SX:FU
	{	
		public delegate void QX(VLB result);
		Action onSettingsLoaded;
		Dictionary<string, string> settings = new Dictionary<string, string>();
		
		public SX()
		{

		}		
		public void B(Action onLoaded){
			onSettingsLoaded = onLoaded;
			RequestSettings();
		}
		void RequestSettings(){
			QP.C<string>("setting/info", OnSettingsReceived, null);
		}
		void OnSettingsReceived(string response){
			
			// Each response replaces the whole table rather than merging into it.
			settings = JsonMapper.ToObject<Dictionary<string, string>>(response);
			
			onSettingsLoaded();
		}
		public string gik(string key){
			if (settings.ContainsKey(key)) {
				return settings[key];
			}
			else{
				// Unknown keys, and any key before loading finishes, give null.
				return null;
			}
		}
		public void B(string key, QX callback){
			QP request = new QP("setting/get_key_value");
			request.C("key", key);
			request.B<string>((string response)=>{callback(ParseKeyValue(response));}, null);
		}
		VLB ParseKeyValue(string response){
			return JsonMapper.ToObject<VLB>(response);
		}
	}
}
