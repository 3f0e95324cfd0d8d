/*
 * An interface of six getters: two GameObjects, a string and three GSB values.
 */
using UnityEngine;

namespace A
{
	public interface UM
	{
		GameObject B();

		GameObject C();

		string D();

		GSB E();

		GSB G();

		GSB H();
	}
}
