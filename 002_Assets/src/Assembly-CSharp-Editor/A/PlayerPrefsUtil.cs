/*
 * Wraps Unity PlayerPrefs so that each key first passes through the settings' ChangeKeyName,
 * unless an overload offers bSkipKeyManager and it is set. String values can also pass through the
 * Encrypt and Decrypt extensions, keyed by that converted key. TryGetConvKey leaves the key
 * unchanged while MainDataManager or its settings are missing. A value written before they exist
 * can therefore sit under a different key than the same call reads later.
 */
namespace GameCore
{
	using UnityEngine;
	using Util;
	
	public sealed class PlayerPrefsUtil
	{
		public static void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
		}
		
		public static void DeleteKey(string szKey, bool bSkipKeyManager = false)
		{
			if (!bSkipKeyManager)
				szKey = TryGetConvKey(szKey);
			PlayerPrefs.DeleteKey(szKey);
		}
		
		public static float GetFloat(string szKey)
		{
			szKey = TryGetConvKey(szKey);
			return PlayerPrefs.GetFloat(szKey);
		}
		
		public static float GetFloat(string szKey, float defaultValue)
		{
			szKey = TryGetConvKey(szKey);
			return PlayerPrefs.GetFloat(szKey, defaultValue);
		}
		
		public static int GetInt(string szKey)
		{
			szKey = TryGetConvKey(szKey);
			return PlayerPrefs.GetInt(szKey);
		}
		
		public static int GetInt(string szKey, int defaultValue, bool bSkipKeyManager = false)
		{
			if (!bSkipKeyManager)
				szKey = TryGetConvKey(szKey);
			return PlayerPrefs.GetInt(szKey, defaultValue);
		}
		
		/// <summary>
		/// When the key is absent, a non-empty defaultValue is also passed through Decrypt; a null
		/// or empty result is returned as is.
		/// </summary>
		public static string GetString(string szKey, string defaultValue = null, bool bIsBase64Encoding = false, bool bSkipKeyManager = false)
		{
			if (!bSkipKeyManager)
				szKey = TryGetConvKey(szKey);
			
			string result = PlayerPrefs.GetString(szKey, defaultValue);
			if (bIsBase64Encoding)
			{
				if (!string.IsNullOrEmpty(result))
				{
					result = result.Decrypt(szKey);
				}
			}
			return result;
		}
		
		public static bool HasKey(string szKey)
		{
			szKey = TryGetConvKey(szKey);
			return PlayerPrefs.HasKey(szKey);
		}
		
		public static void Save()
		{
			PlayerPrefs.Save();
		}
		
		public static void SetFloat(string szKey, float fFloat)
		{
			szKey = TryGetConvKey(szKey);
			PlayerPrefs.SetFloat(szKey, fFloat);
		}
		
		public static void SetInt(string szKey, int iInt, bool bSkipKeyManager = false)
		{
			if (!bSkipKeyManager)
				szKey = TryGetConvKey(szKey);
			PlayerPrefs.SetInt(szKey, iInt);
		}
		
		public static void SetString(string szKey, string szValue, bool bIsBase64Encoding = false, bool bSkipKeyManager = false)
		{
			if (!bSkipKeyManager)
				szKey = TryGetConvKey(szKey);
			
			if (bIsBase64Encoding)
			{
				// The converted key feeds Encrypt, so reading back needs the same bSkipKeyManager
				// setting for Decrypt to get the same key.
				szValue = szValue.Encrypt(szKey);
			}
			PlayerPrefs.SetString(szKey, szValue);
		}
		
		private static string TryGetConvKey(string szKey)
		{
			if (MainDataManager.instance == null || MainDataManager.GetSettings() == null)
				return szKey;
			return MainDataManager.GetSettings().ChangeKeyName(szKey);
		}
	}
}
