using GameCore;

// 채팅 메시지 (채널/길드/파티 대화, 영웅 합성·소환, 아이템 뽑기, 보스 아이템, 공지).
// 소켓으로 'M' 프레임(JSON)으로 주고받는다: MyAsyncTCPClient.sendMessageCommon, OnReceive.
[GameData]
public sealed class PushMessage {
    public string message;
    public string type;
    public string hero_idx;
    public string item_idx;
    public string rank;
    public string user_seq;
    public string channel = string.Empty;
}
