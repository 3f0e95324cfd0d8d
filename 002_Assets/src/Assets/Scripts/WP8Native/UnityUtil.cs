/*
 * Static helpers that fill NGUI sprites and sliders from unit or monster data, build and attach a
 * unit animation under a UI object, and compare a unit against an item by job and rank. The
 * monster-id overloads first look up the KNB through MainDataManager.GetStageManager().ghw, then
 * forward to the KNB versions.
 */
using UnityEngine;
using Util;

namespace A
{
	public sealed class SR
	{
		public static void B (UISprite texture, UnitInfo unit)
		{
			// B overloads assign field G to the sprite, and C overloads assign H. Only the C
			// overloads tolerate a null sprite.
			texture.spriteName = unit.HERO.G;
		}
		public static void B (UISprite texture, KNB unit)
		{
			texture.spriteName = unit.G;
		}

		public static void B (UISprite texture, int monsterID)
		{
			KNB munit = MainDataManager.GetStageManager().ghw(monsterID);
			C(texture, munit);
		}
		public static void C (UISprite texture, UnitInfo unit)
		{
			if (texture != null) {
				texture.spriteName = unit.HERO.H;
			}
		}
		public static void C (UISprite texture, KNB unit)
		{
			if (texture != null) {
				texture.spriteName = unit.H;
			}
		}

		public static void B (UISlider hpSlider, UnitInfo unit)
		{
			if (hpSlider == null) {
				return;
			}
			// The slider's foreground object must carry a UISprite, which receives the star icon
			// name. A null slider is ignored.
			hpSlider.foreground.gameObject.GetComponent<UISprite> ().spriteName = unit.HERO.StarIconName;
		}
		public static void B (UISlider hpSlider, int monsterID)
		{
			if (hpSlider == null) {
				return;
			}
			KNB munit = MainDataManager.GetStageManager().ghw(monsterID);
			hpSlider.foreground.gameObject.GetComponent<UISprite> ().spriteName = munit.StarIconName;
		}

		public static void B (UISlider hpSlider, KNB unit)
		{
			if (hpSlider == null) {
				return;
			}
			hpSlider.foreground.gameObject.GetComponent<UISprite> ().spriteName = unit.StarIconName;
		}
		
		public static void B (GameObject t)
		{
			GameExtensions.DestroyChildren (t);
		}

		public static HL B (UnitInfo unit, GameObject baseObj, bool isSelf)
		{
			// The defaults are scale 85 on each axis and local position (0, 45, 0). A new holder
			// object is created because runParentObj is null.
			return C (unit, baseObj, isSelf, new Vector3(85, 85, 85), new Vector3(0, 45, 0), null);
		}
		public static HL B (UnitInfo unit, GameObject baseObj, bool isSelf, GameObject runParentObj)
		{
			return C (unit, baseObj, isSelf, new Vector3(85, 85, 85), new Vector3(0, 45, 0), runParentObj);
		}
		public static HL B (UnitInfo unit, GameObject baseObj, bool isSelf, GameObject runParentObj, bool isUseUnitDefaultAnime)
		{
			return C (unit, baseObj, isSelf, new Vector3(85, 85, 85), new Vector3(0, 45, 0), runParentObj, isUseUnitDefaultAnime);
		}
		
		public static HL C (UnitInfo unit, GameObject baseObj, bool isSelf, Vector3 localScale, Vector3 localPosition)
		{
			return C (unit, baseObj, isSelf, localScale, localPosition, null);
		}

		public static HL C (UnitInfo unit, GameObject baseObj, bool isSelf, Vector3 localScale, Vector3 localPosition, GameObject runParentObj)
		{
			return C (unit, baseObj, isSelf, localScale, localPosition, runParentObj, true);
		}

		/// <summary>
		/// 动态载入显示一个unit形象到界面
		/// </summary>
		/// <returns>unit的动画</returns>
		/// <param name="unit">指定unit信息</param>
		/// <param name="baseObj">希望添加物体的父物体</param>
		/// <param name="isSelf">是否是我方unit形象</param>
		/// <param name="localScale">希望显示大小</param>
		/// <param name="localPosition">unit相对与父物体的位置</param>
		/// <param name="runParentObj">Run parent object. if null would create new </param>
		/// <param name="isUseUnitDefaultAnime">If set to <c>true</c> is use unit default anime.</param>
		public static HL C (UnitInfo unit, GameObject baseObj, bool isSelf, Vector3 localScale, Vector3 localPosition, GameObject runParentObj, bool isUseUnitDefaultAnime)
		{
			try {
				HL n_HLAnimation = null;
				// Builds the HL for "unit" from VK.B(unit), then calls C with a default FUB and
				// 1.0f. For the player's own side it also calls fuh before binding the HL to the
				// holder's transform.
				n_HLAnimation = new HL ("unit", VK.B (unit), false, true);
				
				bool n_result = n_HLAnimation.C (default(FUB), 1.0f);
				if (runParentObj == null) {
					runParentObj = new GameObject ();
				}
				if (isSelf) {
					n_HLAnimation.fuh ();
				}
				n_HLAnimation.C (runParentObj.transform);
				// The holder stores the HL in a UnitAnimationScript. It is then attached under
				// baseObj before the scale and position are set, so those values are local to
				// baseObj.
				runParentObj.AddComponent<UnitAnimationScript> ().B = n_HLAnimation;
				GameExtensions.AttachTo (runParentObj.transform, baseObj.transform);
				runParentObj.transform.localScale = localScale;
				runParentObj.transform.localPosition = localPosition;

				return n_HLAnimation;
			} catch (System.Exception) {
			}
			// Any exception in the steps above ends up here, so callers must handle a null result.
			return null;
		}

		//外部已经确定所有unit都存在，则此时两个task对比，只须考虑职业，和等级即可
		public static bool B (UnitInfo a, UserItem b)
		{
			if(a == null || b == null) return false;
			bool jobResult = (a.JOB_TYPE == b.JOB_TYPE);
			// Example: same job, unit rank 3 against item rank 2 gives true; rank 2 against 3
			// gives false. A null argument always gives false.
			bool rankResult = a.RANK >= b.RANK;
			return jobResult && rankResult;
		}

	}
}
