/*
 * Builds a layered background from a numbered prefab and repositions each layer every frame
 * against the camera's x position. InitialSetting replaces any earlier background root, loads the
 * prefab, and wraps each usable child in a Layer whose parallax factor grows with the child's
 * index. LateUpdate then moves every Layer from the camera's x each frame. B recolours all layers.
 * C starts a fade whose per-frame step is stored in updateAction and run from Update until it
 * finishes and resets itself to a no-op.
 */
using A;
using UnityEngine;
using System;

public sealed class BattleBGScript : MonoBehaviour
{
    private GameObject root;

	/// <summary>
	/// Stays empty before InitialSetting runs, or when the prefab is missing, so LateUpdate, B and
	/// C then do nothing.
	/// </summary>
	private Layer[] layers = new Layer[0];
	/// <summary>
	/// Called by Update every frame; it is a no-op except while a fade started by C runs.
	/// </summary>
	private Action updateAction = delegate
	{
	};
	private GameObject soundObject;

	private static readonly string TintColorProperty = "_TintColor";

	private void Update()
	{
		this.updateAction();
	}

	private void LateUpdate()
	{
		foreach (BattleBGScript.Layer layer in this.layers)
		{
			layer.Scroll(this.camera);
		}
	}

	private void OnDisable()
	{
		this.StopSound();
	}

	private void StopSound()
	{
		if (this.soundObject != null)
		{
			if (this.soundObject.audio != null)
			{
				this.soundObject.audio.Stop();
			}
			this.soundObject = null;
		}
	}

	// 배경 (bgIndex) 을 그린다: 프리팹 "BattleBG/BattleBG_" + bgIndex 를 root 로 두고, 그 자식들을 층 (Layer) 으로 쓴다.
	// 층은 쿼드 (폭은 localScale.x), 앞의 자식일수록 뒤의 (먼) 층이라 카메라가 움직일 때 화면에서 느리게 움직인다 (스스로 흐르지는 않는다).
	public void InitialSetting(BattleBGOption option, int bgIndex)
	{
		this.StopSound();
		if (this.root != null)
		{
			UnityEngine.Object.Destroy(this.root);
		}
		// Cleared before loading so that a missing prefab leaves no layers pointing at the
		// destroyed root.
		this.layers = new Layer[0];
		GameObject prefab = (GameObject)Resources.Load("BattleBG/BattleBG_" + bgIndex, typeof(GameObject));
		if (prefab == null)
		{
			this.root = null;
			return;
		}
		this.root = (GameObject)UnityEngine.Object.Instantiate(prefab);
		this.root.transform.parent = this.transform;
		this.root.transform.localPosition = Vector3.zero;
		this.root.transform.localScale = Vector3.one;
		int count = this.root.transform.childCount;
		System.Collections.Generic.List<Layer> list = new System.Collections.Generic.List<Layer>();
		for (int i = 0; i < count; i++)
		{
			Transform child = this.root.transform.GetChild(i);
			float width = child.localScale.x;
			// Width becomes a modulus and a divisor in Scroll, so children with a non-positive
			// width are skipped; skipped children still count in i and in count.
			if (child.renderer == null || width <= 0f)
			{
				continue;
			}
			// Four children give factors 0.25, 0.5, 0.75 and 1; a factor of 1 yields zero offset
			// in Scroll.
			float parallax = (float)(i + 1) / count;
			list.Add(new Layer(child.gameObject, width, parallax, 0f, false));
		}
		this.layers = list.ToArray();
	}

	public void B(Color32 color)
	{
		foreach (BattleBGScript.Layer layer in this.layers)
		{
			layer.SetTint(color);
		}
	}

	public void C(bool hide, bool immediate)
	{
		// Replacing updateAction abandons any fade still running. Duration is 0 when immediate;
		// the completion delegate sets the final visibility and restores the no-op.
		this.updateAction = MFB.B((!immediate) ? TeamCommon.gbr().M() : 0f, delegate(float progress)
		{
			BattleBGScript.Layer[] array = this.layers;
			for (int i = 0; i < array.Length; i++)
			{
				BattleBGScript.Layer layer = array[i];
				layer.setVisibility((!hide) ? progress : (1f - progress));
			}
		}, delegate
		{
			BattleBGScript.Layer[] array = this.layers;
			for (int i = 0; i < array.Length; i++)
			{
				BattleBGScript.Layer layer = array[i];
				layer.setVisibility((!hide) ? 1f : 0f);
			}
			this.updateAction = delegate
			{
			};
		});
	}

    private sealed class Layer
    {
        private readonly float width;
        
        private readonly float speed;
        
        private readonly float parallax;
        
        private readonly Transform layerTransform;
        
        public readonly Action<float> setVisibility;
        public Layer(GameObject target, float width, float parallax, float speed, bool invert)
		{
			Material material = target.renderer.material;
			this.width = width;
			this.parallax = parallax;
			this.speed = speed;
			this.layerTransform = target.transform;
			if (!material.HasProperty(BattleBGScript.TintColorProperty))
			{
				this.setVisibility = delegate(float value)
				{
					target.SetActive(!(value == 0f));
				};
				return;
			}
			this.setVisibility = delegate(float value)
			{
				if (invert)
				{
					value = 1f - value;
				}
				if (value == 0f)
				{
					target.SetActive(false);
					return;
				}
				target.SetActive(true);
				Color color = material.GetColor(BattleBGScript.TintColorProperty);
				// Keeps the tint's RGB and sets alpha to half the visibility, so a value of 0.4
				// gives alpha 0.2.
				color.a = 0.5f * value;
				material.SetColor(BattleBGScript.TintColorProperty, color);
			};
		}
        public void SetTint(Color32 color)
		{
			Material material = this.layerTransform.renderer.material;
			if (material.HasProperty(BattleBGScript.TintColorProperty))
			{
				material.SetColor(BattleBGScript.TintColorProperty, color);
			}
		}
        public void Scroll(Camera camera)
		{
			float x = camera.transform.position.x;
			// With speed 0, width 10 and parallax 0.5: camera x 4 gives offset 2 and position 2; x
			// 14 gives offset 7 and position 17; x -4 gives offset -2 and position -12, because C#
			// % keeps the dividend's sign.
			float offset = (this.speed * Time.timeSinceLevelLoad - x * (this.parallax - 1f)) % this.width;
			this.layerTransform.position = new Vector3(Mathf.Floor(x / this.width) * this.width + offset, this.layerTransform.position.y, this.layerTransform.position.z);
		}
    }
}
