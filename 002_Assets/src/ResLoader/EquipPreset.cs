/*
 * A component that exposes an inspector-set A.RWB model through A.PK's B().
 */
using UnityEngine;

public class EquipPreset : MonoBehaviour, A.PK
{
	public A.RWB model;

	public A.RWB B()
	{
		return model;
	}
}
