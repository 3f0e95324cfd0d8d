using UnityEngine;

// TutorialController: 튜토리얼 화면 (이름이 MAIN_TUTO_IDX 인 자식) 을 찾는다.
public partial class TutorialController {
	GameObject FindChild(GameObject parent, string name){
		Transform child = parent.transform.FindChild(name);
		if(child == null){
			return null;
		}
		return child.gameObject;
	}
}
