/*
 * Keeps one persistent object per cache key across scene loads. The first object with a key
 * survives through DontDestroyOnLoad, and later ones with that key are destroyed in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DontDestroyObject : MonoBehaviour
{
	public string cacheKey;
	public bool in_use = true;
	
	private static HashSet<string> objectRegistered = new HashSet<string>();
	
	void Awake()
	{
		if (in_use == false)
			return;

		if (string.IsNullOrEmpty(cacheKey))
		{
			cacheKey = gameObject.name;
		}

		if (objectRegistered.Contains(cacheKey))
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			objectRegistered.Add(cacheKey);
		}
	}
	
	/// <summary>
	/// Frees the key so a later object can persist under it again.
	/// </summary>
	void DestoryThis()
	{
		if (in_use == false)
			return;
		objectRegistered.Remove(cacheKey);
		Destroy(gameObject);
	}
}
