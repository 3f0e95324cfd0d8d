using System;
using System.Collections;
using System.Net.Sockets;

namespace A
{
    // RFB 의 접속 (gpo): 소켓을 열어 B(socket, url, callback) 을 돌리고, 그 사이의 오류 (OFB) 는 오류 종류와 글로
    // callback 에 넘긴다. 끝나면 소켓을 닫는다.
    public sealed partial class RFB
    {
        private IEnumerator B(string url, Action<RFB, NFB, string> callback)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IEnumerator steps = B(socket, url, callback);
            while (true)
            {
                try
                {
                    if (!steps.MoveNext())
                    {
                        break;
                    }
                }
                catch (OFB error)
                {
                    callback(this, error.B, error.Message);
                    break;
                }
                yield return steps.Current;
            }
            socket.Close();
        }
    }
}
