using System;
using System.Collections;
using UnityEngine;

// Runs an action after a delay on the owner's coroutines (the owner checks, when it runs, whether what it waited for came).
public static class TimeoutHelper
{
	public static Coroutine ExecWithTimeout(MonoBehaviour owner, Action onTimeout, float seconds)
	{
		return owner.StartCoroutine(Wait(onTimeout, seconds));
	}

	private static IEnumerator Wait(Action onTimeout, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		onTimeout();
	}
}
