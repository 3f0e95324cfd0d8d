using System;

/// <summary>
/// 화면들이 함께 쓰는 값: 서버 자료를 기다리는 동안 띄운 로딩을 닫는 함수 (MainViewController.SetLoading 이 준 것).
/// </summary>
public static class ConstValue
{
	public static Action selectServerDataCallback;
}
