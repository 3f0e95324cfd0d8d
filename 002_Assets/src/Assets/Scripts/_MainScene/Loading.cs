using System;

// 로딩 표시를 끝내는 콜백을 잠시 맡아 둔다 (MainViewController.SetLoading 이 준 것; 일이 끝나면 부르고 비운다)
public static class Loading
{
	public static Action callBack;
}
