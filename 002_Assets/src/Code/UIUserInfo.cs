/*
 * Name label and image texture for one player, used for UIComponents' attacker and defenders.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class UIUserInfo
{
	public UILabel name;

	public UITexture image;
}
