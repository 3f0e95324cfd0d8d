using UnityEngine;

// 유닛의 아이콘: parent 아래에 유닛의 스프라이트 (SPRITE_NAME) 를 보이는 오브젝트 하나를 만든다.
public class UnitIconController : MonoBehaviour
{
	public static UnitIconController Create(UnitInfo unit, GameObject parent)
	{
		GameObject go = new GameObject("UnitIcon");
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;

		UISprite sprite = go.AddComponent<UISprite>();
		if (unit != null)
		{
			sprite.spriteName = unit.SPRITE_NAME;
		}
		return go.AddComponent<UnitIconController>();
	}
}
