/*
 * Inspector-set thumbnail sprites, level, description and cooldown widgets, plus a disabled-state
 * text.
 */
using UnityEngine;

public class BaseCampThumbPreset : MonoBehaviour
{
	public A.VM[] thumbs;
	public UILabel level;
	public UILabel description;
	public UISlider cooldown;
	public string disabledText = A.MR.B("[ff0000]캠프를 설치하세요.[-]");
}
