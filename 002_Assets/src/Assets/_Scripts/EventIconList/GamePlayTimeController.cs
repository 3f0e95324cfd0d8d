using UnityEngine;

// 이번 접속에서 게임을 한 시간: 플레이 타임 이벤트가 쓴다
public static class GamePlayTimeController {

	// 게임을 켠 뒤 흐른 시간 (초)
	public static int getTotalPlayTime() {
		return (int)Time.time;
	}

	// 이벤트에 보이는 플레이 시간 (분)
	public static int getUsePlayTIme() {
		return getTotalPlayTime() / 60;
	}
}
