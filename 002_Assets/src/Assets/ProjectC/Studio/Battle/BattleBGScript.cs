using A;
using UnityEngine;
using System;

public sealed class BattleBGScript : MonoBehaviour
{
    private GameObject root;

	private Layer[] layers = new Layer[0];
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

	public void B(Color32 color)
	{
		foreach (BattleBGScript.Layer layer in this.layers)
		{
			layer.SetTint(color);
		}
	}

	public void C(bool hide, bool immediate)
	{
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
			float offset = (this.speed * Time.timeSinceLevelLoad - x * (this.parallax - 1f)) % this.width;
			this.layerTransform.position = new Vector3(Mathf.Floor(x / this.width) * this.width + offset, this.layerTransform.position.y, this.layerTransform.position.z);
		}
    }
}
