/*
 * Per-side UIUnit slots and burst gauges for replays, reached through UIComponents.replayInfo.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class UIReplay
{
	public UIUnit[] left;

	public UIUnit[] right;

	public SliderFade leftBurstGuage;

	public SliderFade rightBurstGuage;
}
