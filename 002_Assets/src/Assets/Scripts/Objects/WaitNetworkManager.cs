using System;

// 서버 응답을 기다리는 동안 띄운 로딩 화면: 그것을 닫는 콜백을 (MainViewController.SetLoading 이 준 것) 잠시 가지고 있는다
public static class WaitNetworkManager {
	public static Action loadingCallback;
}
