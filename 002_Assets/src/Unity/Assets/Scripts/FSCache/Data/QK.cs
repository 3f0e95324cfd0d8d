/*
 * An interface of eight parameterless getters, including a GameObject, two Vector3 values and a
 * JSB array.
 */
using UnityEngine;

namespace A
{
	public interface QK
	{
		BXB B();

		GameObject C();

		YWB D();

		JSB[] E();

		GSB G();

		Vector3 H();

		Vector3 I();

		MXB J();
	}
}
