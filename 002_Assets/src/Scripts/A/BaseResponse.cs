namespace GameCore
{
	/// <summary>소켓 서버의 응답 (SocketManager.ErrorResponse, ServerInfo) 이 잇는 바탕 클래스.</summary>
	public abstract class BaseResponse
	{
	}
}
