using System;
using UnityEngine;
using Util;

namespace ZH {
	// NGUI 도구를 이 이름으로 부르는 곳들: 일은 GameExtensions 가 한다
	public static class NGUITools {
		// 자식 오브젝트를 모두 삭제한다.
		public static void DestroyChildren(GameObject go) {
			GameExtensions.DestroyChildren(go);
		}

		public static void DestroyChildren(UIGrid grid) {
			GameExtensions.DestroyChildren(grid);
		}

		// time 초 뒤에 act 를 부른다
		public static void DelayCall(MonoBehaviour mb, Action act, float time) {
			GameExtensions.InvokeDelayed(mb, act, time);
		}
	}
}
