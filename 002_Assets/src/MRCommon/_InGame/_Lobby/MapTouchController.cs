using System;
using System.Collections.Generic;

// 로비 맵의 시간: 고정된 프레임(frameRate)마다 한 번씩 영웅들의 차례(onTurn)를 돌린다
public class MapTouchController
{
	public int layerId;

	private readonly float fixedDelta;
	private float accumulated;

	public MapTouchController(int frameRate)
	{
		this.fixedDelta = 1f / frameRate;
	}

	// 지난 프레임 동안 지난 고정 프레임 수만큼 onTurn 을 부르고, 그 시간을 돌려준다
	public float FixedDeltaTime(List<PieceObject> pieces, Action onTurn)
	{
		this.accumulated += UnityEngine.Time.deltaTime;
		float elapsed = 0f;
		while (this.accumulated >= this.fixedDelta)
		{
			this.accumulated -= this.fixedDelta;
			elapsed += this.fixedDelta;
			onTurn();
		}
		return elapsed;
	}
}
