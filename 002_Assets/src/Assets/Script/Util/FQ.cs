using System;
using System.Collections.Generic;
using UnityEngine;

// 이름(리소스 이름이나 url)으로 그림을 받아 UITexture 에 넣는다.
// cache 가 true 이면 받은 그림을 이름으로 보관해 다음에 다시 받지 않는다. 그림이 없는 곳에서는 빈 그림이 된다.
// B: 새 그림이 올 때까지 UITexture 를 비워 둔다. C: 새 그림이 올 때까지 전의 그림을 그대로 둔다.
// texture 가 null 이면 받아 두기만 한다 (미리 받기).
public static class FQ
{
	private static readonly Dictionary<string, Texture> cache = new Dictionary<string, Texture>();

	public static void B(UITexture texture, string name, bool useCache, Action onLoaded = null)
	{
		if (texture != null)
		{
			// Cleared first, so the old picture is not left while the new one loads.
			texture.material.mainTexture = null;
		}
		C(texture, name, useCache, onLoaded);
	}

	public static void C(UITexture texture, string name, bool useCache, Action onLoaded = null)
	{
		Texture loaded = Get(name, useCache);
		if (texture != null)
		{
			texture.material.mainTexture = loaded;
		}
		if (onLoaded != null)
		{
			// Runs in the same call, right after the texture is set.
			onLoaded();
		}
	}

	private static Texture Get(string name, bool useCache)
	{
		Texture loaded;
		// A null name is never looked up or cached; it loads with an empty path.
		if (name != null && cache.TryGetValue(name, out loaded))
		{
			return loaded;
		}
		loaded = Resources.Load(name ?? string.Empty, typeof(Texture)) as Texture;
		if (loaded == null)
		{
			// A missing resource becomes a 1x1 blank texture, so the result is never null. With
			// caching on, the blank is kept until ClearProfileImages.
			loaded = new Texture2D(1, 1);
			loaded.name = name;
		}
		if (useCache && name != null)
		{
			cache[name] = loaded;
		}
		return loaded;
	}

	// 받아 둔 그림 (친구 프로필 등) 을 모두 버린다. 다음에는 다시 받는다
	public static void ClearProfileImages()
	{
		cache.Clear();
	}
}
