// Stand-in for LGUnityBehavior, the LINE Game SDK's bridge to its native plugin (callNative and the SDK's
// event callbacks). There is no native side: "init" and "addListener" answer success, every other request
// (login, loginWithoutView, getAggregatedInfo, purchases, boards…) answers failure, so no one is signed in.
using System;
using UnityEngine;

public class LGUnityBehavior : MonoBehaviour
{
	public Action<string> onGameStart;
	public Action<string> onGamePause;
	public Action<string> onGameResume;
	public Action<string> onGameRestart;
	public Action<string> onGameExit;
	public Action<string> onNoticeResult;
	public Action<string> onInAppBillingResult;
	public Action<string> reverseCallbackFromCore;

	public void clear()
	{
		onGameStart = null;
		onGamePause = null;
		onGameResume = null;
		onGameRestart = null;
		onGameExit = null;
		onNoticeResult = null;
		onInAppBillingResult = null;
		reverseCallbackFromCore = null;
	}

	// request: the SDK's request model (serviceId, transactionId, request…).
	public void callNative(Action<string> callback, object request)
	{
		string serviceId = Read(request, "serviceId");
		string transactionId = Read(request, "transactionId");
		bool ok = serviceId == "init" || serviceId == "addListener";
		Debug.Log("[LGUnityBehavior stand-in] " + serviceId + (ok ? ": ok" : ": not available"));
		if (callback != null)
		{
			callback("{\"status\":" + (ok ? 0 : 1) + ",\"command\":0,\"transactionId\":\"" + transactionId
				+ "\",\"serviceId\":\"" + serviceId + "\",\"RstMsg\":{}}");
		}
	}

	static string Read(object request, string name)
	{
		if (request == null)
		{
			return string.Empty;
		}
		var property = request.GetType().GetProperty(name);
		object value = property == null ? null : property.GetValue(request);
		return value == null ? string.Empty : value.ToString();
	}
}
