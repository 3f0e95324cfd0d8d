/*
 * UI references for one unit slot: level label, head and class objects, HP and burst sliders,
 * frame, rank and state markers.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class UIUnit
{
	public UILabel level;

	public GameObject spriteHead;

	public GameObject spriteClass;

	public SliderFade hp;

	public GameObject burstMark;

	public GameObject button;

	public GameObject skillOn;

	public GameObject rank;

	public UISprite frame;

	public GameObject awaken;

	public UISprite spriteHeadThumb;

	public SliderFade burstGuage;
}
