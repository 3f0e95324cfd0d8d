/*
 * Sends log messages, debug lines and assertions to Unity's Debug API only while a debug-mode
 * setting allows it. The setting is read from the main data manager's settings and cached.
 */
using UnityEngine;
using System;



namespace TaoInitialPhoenix
{
	public static class TOLog
	{
		private static string debugMode = string.Empty;
	
		//************************************************************
		public static bool IsDebugMode
		{
			get
			{
				// Until a value is cached, each call tries the lookup again, and while the cache
				// is empty IsDebugMode returns true.
				if (string.IsNullOrEmpty (debugMode)) 
				{

					if(MainDataManager.instance != null)
					{
						if(MainDataManager.GetSettings()!= null)
						{
							debugMode = MainDataManager.GetSettings().getValue("IS_DEBUG_MODE");

							// A missing setting turns debug mode on; any stored value other than Y
							// turns it off.
							if(debugMode == null)
							{
								debugMode = "Y";
							}
						}
									
					}
				
				}


				if(debugMode == string.Empty)
				{
					return true;
				}
				else
				{
					return debugMode == "Y";
				}

				
			}

		}


		public static void Log(object a) { if (TOLog.IsDebugMode) { Debug.Log (a); } }
		public static void Log(object a, UnityEngine.Object b) { if (TOLog.IsDebugMode) { Debug.Log (a, b); } }
		public static void LogError(object a) { if (TOLog.IsDebugMode) { Debug.LogError (a); } }
		public static void LogError(object a, UnityEngine.Object b) { if (TOLog.IsDebugMode) { Debug.LogError (a, b); } }
		public static void LogWarning(object a) { if (TOLog.IsDebugMode) { Debug.LogWarning (a.ToString()); } }
		public static void LogWarning(object a, UnityEngine.Object b) { if (TOLog.IsDebugMode) { Debug.LogWarning (a.ToString(), b); } }
		public static void DrawLine(Vector3 a, Vector3 b, Color c = new Color(), float d = 0f, bool isDepth = true) { if (TOLog.IsDebugMode) { Debug.DrawLine (a, b, c, d, isDepth); } }
		public static void DrawRay(Vector3 a, Vector3 b, Color c = new Color(), float d = 0f, bool isDepth = true) { if (TOLog.IsDebugMode) { Debug.DrawRay (a, b, c, d, isDepth); } }


		/// <summary>
		/// With debug mode off, failed assertions are ignored; otherwise a false condition throws a
		/// plain Exception with no message.
		/// </summary>
		public static void Assert(bool a) { if (!TOLog.IsDebugMode) { return; } if (!a) { throw new System.Exception(); } }
		public static void LogException(Exception a) { if (!TOLog.IsDebugMode) { return; } Debug.LogException (a); }
	}
}
