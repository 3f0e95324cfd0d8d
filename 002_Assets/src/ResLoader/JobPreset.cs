/*
 * A Unity component that exposes a job's inspector-set prefab, animations, model, on-dead skill,
 * family type and two position offsets through A.QK. E() builds a new JSB array from A.MFB.B
 * applied to the skills objects each time it is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class JobPreset : MonoBehaviour, A.QK
{
	public GameObject prefab;
	public GameObject[] skills;
	public A.YWB heroAnimations = new A.YWB();
	public A.QSB onDeadSkill;
	public A.BXB jobModel = new A.BXB();
	public A.MXB jobFamilyType;
	public Vector3 FIX_translate = new Vector3( -0.3f, 0f, 0f);
	public Vector3 FIX_translateUI = new Vector3( -0.3f, 0f, 0f);

	public A.YWB D()
	{
		return heroAnimations;
	}

	public GameObject C()
	{
		return prefab;
	}

	public A.BXB B()
	{
		return jobModel;
	}

	public Vector3 H()
	{
		return FIX_translate;
	}

	public Vector3 I()
	{
		return FIX_translateUI;
	}

	public A.JSB[] E()
	{
		return new List<A.JSB>( A.MFB.B<A.TUB, A.JSB>( skills)).ToArray();
	}

	public A.GSB G()
	{
		return onDeadSkill;
	}

	public A.MXB J()
	{
		return jobFamilyType;
	}
}
