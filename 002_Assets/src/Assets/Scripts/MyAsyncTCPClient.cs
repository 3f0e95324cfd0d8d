using System;
using System.Collections.Generic;
using LitJson2;

// 채팅 소켓 클라이언트: NetworkManager 의 접속 위에서 메시지를 보내고, 받은 메시지를 등록된 리스너에게 넘긴다.
// 채팅 메시지(PushMessage)는 'M' 프레임, 귓속말/알림(A.BR.PQ)은 'P' 프레임 (A.BR.DataReceived 로 받는다),
// 생존 확인(NetworkManager.Alive)은 'L' 프레임이다 (NetworkManager 가 MainDataManager 에 넘긴다).
public sealed class MyAsyncTCPClient {
    public delegate void OnReceive(PushMessage msg);
    public delegate void OnReceiveNotice(A.BR.PQ msg);
    public delegate void OnReceiveAliveEvent(NetworkManager.Alive aliveEvent);

    private static readonly MyAsyncTCPClient singleton = new MyAsyncTCPClient();

    private OnReceive onReceive;
    private OnReceiveNotice onReceiveNotice;
    private OnReceiveAliveEvent onReceiveAliveEvent;

    private MyAsyncTCPClient()
    {
        A.BR.instance().DataReceived += delegate(A.BR.PQ msg) {
            onReceiveNotice = (OnReceiveNotice)Alive(onReceiveNotice);
            if (onReceiveNotice != null)
                onReceiveNotice(msg);
        };
    }

    public static MyAsyncTCPClient instance()
    {
        return singleton;
    }

    public void addOnReceiveEvents(OnReceive listener)
    {
        onReceive = (OnReceive)Delegate.Combine(onReceive, listener);
    }

    public void addOnReceiveEvents(OnReceiveNotice listener)
    {
        onReceiveNotice = (OnReceiveNotice)Delegate.Combine(onReceiveNotice, listener);
    }

    // 생존 확인 응답('L' 프레임)은 NetworkManager 가 MainDataManager.ReceivedAlive 로 바로 넘긴다
    // (이 리스너가 하는 일과 같다). 두 번 부르지 않도록 등록만 받아 둔다.
    public void addOnReceiveEvents(OnReceiveAliveEvent listener)
    {
        onReceiveAliveEvent = (OnReceiveAliveEvent)Delegate.Combine(onReceiveAliveEvent, listener);
    }

    // 메시지를 종류에 맞는 프레임으로 보낸다 (NetworkManager.Connection.Send)
    public void sendMessageCommon<T>(T message)
    {
        NetworkManager.Connection socket = NetworkManager.GetSocket();
        if (socket == null) {
            GameLog.Trace("socket not connected: " + JsonMapper.ToJson(message));
            return;
        }
        socket.Send<T>(message);
    }

    // 리스너 중 없어진 화면 (씬이 다시 로드되어 파괴된 ChattingController) 의 것을 뺀다
    private static Delegate Alive(Delegate listeners)
    {
        if (listeners == null)
            return null;
        foreach (Delegate listener in listeners.GetInvocationList())
        {
            UnityEngine.Object owner = listener.Target as UnityEngine.Object;
            if (!ReferenceEquals(owner, null) && owner == null)
                listeners = Delegate.Remove(listeners, listener);
        }
        return listeners;
    }

    // 서버에서 온 채팅 메시지 ('M' 프레임)
    internal void ReceiveMessage(PushMessage msg)
    {
        onReceive = (OnReceive)Alive(onReceive);
        if (msg != null && onReceive != null)
            onReceive(msg);
    }
}
