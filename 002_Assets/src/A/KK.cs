/*
 * Serializable group of one GameObject, two UILabels, one UISprite and one UISlider.
 */
using System;
using UnityEngine;

namespace A
{
    [Serializable]
	public sealed class KK
	{
		public GameObject B;

		public UILabel zl;

		public UILabel C;

		public UISprite zm;

		public UISlider zn;
	}
}
