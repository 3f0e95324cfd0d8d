// 카카오 SDK 가 메시지(선물 알림) 전송 뒤 돌려주는 결과 (JSON).
// FriendListController.cbKakaoSendGiftMessage 가 받는다: status 0 이면 성공, 그 밖은 오류 코드
// (MV.localKakaoMsgStatusMsg 가 문구로 바꾼다).
public sealed class LocalKakaoMessageResp
{
	public int status;
}
