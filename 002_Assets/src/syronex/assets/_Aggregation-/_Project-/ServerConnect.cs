/*
 * Runs a socket client that sends an HTTP upgrade request and waits for a 101 reply. After that,
 * as a coroutine, it flushes queued outgoing frames and appends incoming bytes to a growable
 * buffer on each pass. Unread input lies between readOffset and writeOffset. After each receive
 * the callback gets NFB.C, reads the unread bytes through the accessor overloads and consumes them
 * with C(int). Outgoing frames are built by gpr as one type byte, a four-byte length and the
 * payload, then queued by C(byte[]). TFB reports the start, end and duration of the first touch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using LitJson2;
using UnityEngine;
using Util;

namespace A
{
    public sealed partial class RFB
    {
        /// <summary>
        /// Exception thrown out of the connection coroutine; it carries an NFB category next to the
        /// message.
        /// </summary>
        public sealed class OFB : Exception
        {
            public readonly NFB B;

            public OFB(NFB errorType, string message)
                : base(message)
            {
                B = errorType;
            }
        }

        /// <summary>
        /// In this file B is passed when the handshake succeeds, C after each receive and D on
        /// disconnect or empty read; E marks a bad protocol or status, G a connect error or
        /// timeout.
        /// </summary>
        public enum NFB
        {
            B = 0,
            C = 1,
            D = 2,
            E = 3,
            G = 4,
            H = 5,
        }

        /// <summary>
        /// Holds frames by reference until fully sent; sendOffset counts how many bytes of the head
        /// frame are already out.
        /// </summary>
        private readonly Queue<byte[]> sendQueue = new Queue<byte[]>();
        private int readOffset;
        /// <summary>
        /// Unread bytes occupy buffer[readOffset..writeOffset); the array starts at 4096 bytes and
        /// can only grow.
        /// </summary>
        private byte[] buffer = new byte[4096];
        private int writeOffset;
        private bool closed;
        private int sendOffset;

        public RFB()
        {
        }

        /// <summary>
        /// Only sets the flag; the coroutine checks it after the handshake and after each receive,
        /// then stops without calling back.
        /// </summary>
        public void B()
        {
            closed = true;
        }

        private IEnumerator B(Socket socket, string url, Action<RFB, NFB, string> callback)
        {
            Uri uri = new Uri(url);
            // The Host header is the literal localhost rather than uri.Host; only the path and
            // query come from the URL.
            string request = string.Concat("GET ", uri.PathAndQuery, " HTTP/1.1\r\nHost: localhost\r\nConnection: upgrade\r\nUpgrade: websocket\r\n\r\n");
            byte[] requestBytes = Encoding.UTF8.GetBytes(request);
            Exception connectError = null;
            // Connect and the request send run inside the delegate given to MFB.B. The coroutine
            // yields while the returned thread is alive, then throws any captured exception as
            // OFB. These throws end the iteration without invoking callback.
            Thread connectThread = MFB.B(delegate
            {
                try
                {
                    socket.Connect(uri.Host, uri.Port);
                    socket.Send(requestBytes);
                }
                catch (Exception ex)
                {
                    connectError = ex;
                }
            });

            while (connectThread.IsAlive)
            {
                yield return null;
            }

            if (connectError != null)
            {
                throw new OFB(NFB.G, MR.B("접속 오류") + ": " + connectError.Message);
            }

            // Non-blocking, so Available, Receive and Send return at once instead of stalling the
            // coroutine's caller.
            socket.Blocking = false;
            string response = string.Empty;
            long startTicks = DateTime.UtcNow.Ticks;
            bool headerFound = false;

            while (!headerFound)
            {
                if (socket.Available == 0)
                {
                    // With nothing available, a readable poll means the remote side closed the
                    // connection.
                    if (socket.Poll(1, SelectMode.SelectRead))
                    {
                        GameLog.Print("CLOSED");
                        throw new OFB(NFB.G, MR.B("접속 오류") + ": Remote host disconnect.");
                    }

                    long elapsed = DateTime.UtcNow.Ticks - startTicks;
                    // 150000000 ticks at 100 ns each is 15 seconds, counted from the end of the
                    // connect thread and checked only while no bytes are waiting.
                    if (elapsed >= 150000000)
                    {
                        throw new OFB(NFB.G, MR.B("접속 오류") + ": Timeout.");
                    }

                    yield return null;
                    continue;
                }

                // A header larger than the whole buffer, 4096 bytes on a new instance, is rejected
                // as a protocol error.
                if (buffer.Length <= writeOffset)
                {
                    throw new OFB(NFB.E, "Bad Protocol");
                }

                int received = socket.Receive(buffer, writeOffset, buffer.Length - writeOffset, SocketFlags.None);
                if (received <= 0)
                {
                    throw new OFB(NFB.D, MR.B("접속 오류"));
                }

                writeOffset += received;
                // Checks every position where four bytes fit for CR LF CR LF (13 10 13 10); with
                // writeOffset 10, i runs 0 to 6. The scan restarts at readOffset after each
                // receive, so a terminator split across reads is still found.
                for (int i = readOffset; i <= writeOffset - 4; i++)
                {
                    if (buffer[i] == 13 && buffer[i + 1] == 10 && buffer[i + 2] == 13 && buffer[i + 3] == 10)
                    {
                        // On a new instance readOffset is 0, so the count i is the header length
                        // without the terminator.
                        response = Encoding.UTF8.GetString(buffer, readOffset, i);
                        // Bytes that arrived after the terminator in the same read stay in place
                        // as the first unread data for the loop below.
                        readOffset = i + 4;
                        headerFound = true;
                        break;
                    }
                }
            }

            // A status line such as HTTP/1.1 101 Switching Protocols splits so parts[1] is the
            // status code; any other code is a protocol error.
            string[] parts = response.Split(' ');
            if (parts.Length < 2)
            {
                throw new OFB(NFB.E, MR.B("접속 오류"));
            }
            if (parts[1] != "101")
            {
                throw new OFB(NFB.E, MR.B("접속 오류"));
            }
            if (closed)
            {
                yield break;
            }

            // Signals a completed handshake; any body bytes already buffered are only reported
            // after the next receive.
            callback(this, NFB.B, null);

            while (true)
            {
                // Sends the head frame from sendOffset and dequeues it only when complete. For
                // example, a 100-byte frame with 60 bytes accepted leaves sendOffset at 60, and
                // the other 40 go on a later pass. A result of zero or less stops sending for this
                // pass.
                while (sendQueue.Count > 0)
                {
                    byte[] data = sendQueue.Peek();
                    SocketError sendError;
                    int sent = socket.Send(data, sendOffset, data.Length - sendOffset, SocketFlags.None, out sendError);
                    if (sent <= 0)
                    {
                        break;
                    }

                    sendOffset += sent;
                    if (sendOffset < data.Length)
                    {
                        break;
                    }

                    sendQueue.Dequeue();
                    sendOffset = 0;
                }

                int available = socket.Available;
                if (available == 0)
                {
                    if (socket.Poll(1, SelectMode.SelectRead))
                    {
                        callback(this, NFB.D, MR.B("접속 종료"));
                        yield break;
                    }

                    yield return null;
                    continue;
                }

                // Makes room before receiving. Take buffer 4096, readOffset 3000, writeOffset 4000
                // and available 500: the 1000 unread bytes plus 500 fit, so they shift to index 0.
                // With available 3500 they need 4500 bytes, so a new array of exactly that size
                // replaces the buffer.
                if (writeOffset + available > buffer.Length)
                {
                    if (writeOffset - readOffset + available <= buffer.Length)
                    {
                        Buffer.BlockCopy(buffer, readOffset, buffer, 0, writeOffset - readOffset);
                        writeOffset -= readOffset;
                        readOffset = 0;
                    }
                    else
                    {
                        byte[] grown = new byte[writeOffset - readOffset + available];
                        Buffer.BlockCopy(buffer, readOffset, grown, 0, writeOffset - readOffset);
                        buffer = grown;
                        writeOffset -= readOffset;
                        readOffset = 0;
                    }
                }

                int count = socket.Receive(buffer, writeOffset, buffer.Length - writeOffset, SocketFlags.None);
                writeOffset += count;
                if (closed)
                {
                    yield break;
                }

                // Reported after every receive, even when the bytes don't yet form a whole
                // message; unconsumed bytes stay for the next call.
                callback(this, NFB.C, null);
                yield return null;
            }
        }

        /// <summary>
        /// Entry point: creates a fresh connection and runs its coroutine on
        /// MainDataManager.instance, so updates happen on that object's frames.
        /// </summary>
        public static void gpo(string url, Action<RFB, NFB, string> callback)
        {
            RFB connection = new RFB();
            MainDataManager.instance.StartCoroutine(connection.B(url, callback));
        }

        /// <summary>
        /// Count of received bytes not yet consumed; index and offset arguments below should stay
        /// within it.
        /// </summary>
        public int get_B()
        {
            return writeOffset - readOffset;
        }

        /// <summary>
        /// Index is relative to the first unread byte, not to the start of the array.
        /// </summary>
        public byte B(int index)
        {
            return buffer[readOffset + index];
        }

        /// <summary>
        /// Runs a slice of the unread bytes through the transform in one final block and returns
        /// the output as a new array.
        /// </summary>
        public byte[] B(ICryptoTransform transform, int offset, int length)
        {
            return transform.TransformFinalBlock(buffer, readOffset + offset, length);
        }

        public byte[] B(int offset, int length)
        {
            byte[] array = new byte[length];
            Buffer.BlockCopy(buffer, readOffset + offset, array, 0, length);
            return array;
        }

        /// <summary>
        /// Reads four bytes in machine byte order, matching how gpr writes lengths with
        /// BitConverter.
        /// </summary>
        public int gpp(int offset)
        {
            return BitConverter.ToInt32(buffer, readOffset + offset);
        }

        /// <summary>
        /// Logs and returns null when parsing fails, which is why T must be a reference type.
        /// </summary>
        public T B<T>(int offset, int length) where T : class
        {
            using (MemoryStream stream = new MemoryStream(buffer, readOffset + offset, length))
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                try
                {
                    return JsonMapper.ToObject<T>(reader.ReadToEnd());
                }
                catch (Exception ex)
                {
                    GameLog.Print(ex);
                    return null;
                }
            }
        }

        /// <summary>
        /// Logs the decoded text before parsing; unlike B&lt;T&gt;, a parse failure propagates to
        /// the caller.
        /// </summary>
        public T C<T>(int offset, int length)
        {
            byte[] data = B(offset, length);
            string text = GameExtensions.ToUtf8String(data);
            GameLog.Print(text);
            return JsonMapper.ToObject<T>(text);
        }

        /// <summary>
        /// Marks count bytes as consumed; the data stays in the buffer until a later compaction
        /// overwrites it.
        /// </summary>
        public void C(int count)
        {
            readOffset += count;
        }

        /// <summary>
        /// Puts bytes back in front of the unread region, only if they fit in the space before
        /// readOffset. With readOffset 10 and 4 bytes, readOffset becomes 6 and the bytes land at 6
        /// to 9; otherwise nothing happens.
        /// </summary>
        public void B(byte[] data)
        {
            if (data.Length <= readOffset)
            {
                readOffset -= data.Length;
                Buffer.BlockCopy(data, 0, buffer, readOffset, data.Length);
            }
        }

        public void C(byte[] data)
        {
            // The array is kept by reference until fully sent, so changing it before then changes
            // what goes out.
            sendQueue.Enqueue(data);
        }

        public void B(char type, object payload)
        {
            // Serializes payload to JSON and queues it as one framed message.
            C(gpq(type, payload));
        }

        public void B(char type, byte[] payload)
        {
            C(gpr(type, payload));
        }

        public void B(char type, int payload)
        {
            C(gps(type, payload));
        }

        public static byte[] gpq(char type, object payload)
        {
            // The JSON text is sent as UTF-8 bytes, so the length field counts bytes, not
            // characters.
            byte[] bytes = Encoding.UTF8.GetBytes(JsonMapper.ToJson(payload));
            return gpr(type, bytes);
        }

        /// <summary>
        /// Layout is [type][length:4][payload]. Type 'A' with 3 payload bytes gives 8 bytes: 65,
        /// the length 3 in machine byte order, then the payload. A char above 255 keeps only its
        /// low byte.
        /// </summary>
        public static byte[] gpr(char type, byte[] payload)
        {
            int length = payload.Length;
            byte[] array = new byte[5 + payload.Length];
            byte[] lengthBytes = BitConverter.GetBytes(length);
            array[0] = (byte)type;
            Buffer.BlockCopy(lengthBytes, 0, array, 1, 4);
            Buffer.BlockCopy(payload, 0, array, 5, length);
            return array;
        }

        /// <summary>
        /// The int becomes a 4-byte payload, so the frame is always 9 bytes.
        /// </summary>
        public static byte[] gps(char type, int payload)
        {
            byte[] bytes = BitConverter.GetBytes(payload);
            return gpr(type, bytes);
        }
    }

    public sealed class TFB
    {
        public delegate void SFB(Vector2 startPosition, Vector2 endPosition, float deltaTime);
        private Vector2 touchStartPosition;
        private float touchStartTime;

        public TFB()
        {
        }

        /// <summary>
        /// Call once per frame; only touch 0 is examined. Began stores the position and Time.time.
        /// On Ended, func receives that start, the end position and the elapsed seconds. An Ended
        /// with no earlier Began reports a zero start vector and a start time of 0.
        /// </summary>
        public void B(SFB func)
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Vector2 position = Input.GetTouch(0).position;
                float duration = Time.time - touchStartTime;
                func(touchStartPosition, position, duration);
            }

            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                touchStartPosition = Input.GetTouch(0).position;
                touchStartTime = Time.time;
            }
        }
    }
}
