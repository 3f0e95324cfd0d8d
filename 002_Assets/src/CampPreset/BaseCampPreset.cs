/*
 * A Unity component that exposes its inspector-set camp prefabs, description and skill entries
 * through the A.UM accessors; VM pairs a UISprite with a Color32.
 */
using System;
using UnityEngine;

public class BaseCampPreset : MonoBehaviour, A.UM
{
	public GameObject leftPrefab;
	public GameObject rightPrefab;
	public string desc;
	public A.TUB activeSkills;
	public A.QSB passive;
	public A.QSB normal;

	public GameObject B()
	{
		return leftPrefab;
	}

	public GameObject C()
	{
		return rightPrefab;
	}

	public string D()
	{
		return desc;
	}

	public A.GSB E()
	{
		return activeSkills;
	}

	public A.GSB G()
	{
		return passive;
	}

	public A.GSB H()
	{
		return normal;
	}
}
namespace A {
[System.Serializable]
    public sealed class VM
    {
        public UISprite B;
        public Color32 agc;
    }
}
