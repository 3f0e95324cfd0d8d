/*
 * Inspector-set face textures for normal, attack and hit states, plus two min/max ranges.
 */
using UnityEngine;

public class FacePreset : MonoBehaviour
{
	public Texture tNormal1;
	public Texture tNormal2;
	public Texture tAttack;
	public Texture tHit;
	public float normal1_Min;
	public float normal1_Max;
	public float normal2_Min;
	public float normal2_Max;
}
