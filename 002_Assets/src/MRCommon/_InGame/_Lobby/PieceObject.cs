using UnityEngine;

// 로비 맵 위에서 움직이는 것 하나 (MapTouchController 가 고정된 간격으로 Step 을 부른다)
public class PieceObject
{
	public GameObject gameObject;

	public PieceObject(GameObject gameObject)
	{
		this.gameObject = gameObject;
	}

	// deltaTime 초만큼 진행한다
	public virtual void Step(float deltaTime)
	{
	}
}
