/*
 * An interface with an int getter, int and float overloads of H taking a min and a max, J taking
 * an Action, K taking a TM, a TM enumeration, a GameObject and a bool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace A
{
	public interface GI
	{
		int I();

		int H(int min, int max);

		float H(float min, float max);

		void J(Action action);

		void K(TM element);

		IEnumerable<TM> M();

		GameObject N();

		bool G();
	}
}
