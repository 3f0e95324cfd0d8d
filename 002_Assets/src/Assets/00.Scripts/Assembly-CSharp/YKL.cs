using System;

// 친구 목록이 다음 쪽을 불러오는 동안 띄운 로딩 표시를 끄는 동작 (MainViewController.SetLoading 이 돌려준 것).
// 목록을 다시 배치한 뒤(checkPosition) 한 번 부르고 비운다.
public static class YKL
{
	public static Action setEndAction;
}
