// The game server stand-in's listening part, shared by its HTTP API and its socket: a TCP listener on 127.0.0.1
// only, each connection served on its own background thread.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public abstract class LoopbackListener
	{
		TcpListener listener;
		protected volatile bool stopping;

		protected void Listen(int port, string name)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread thread = new Thread(Accept);
			thread.IsBackground = true;
			thread.Name = name;
			thread.Start();
		}

		public virtual void Stop()
		{
			stopping = true;
			if (listener != null)
				listener.Stop();
		}

		void Accept()
		{
			while (!stopping)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				Accepted(client);
				Thread thread = new Thread(delegate() { Serve(client); });
				thread.IsBackground = true;
				thread.Start();
			}
		}

		protected virtual void Accepted(TcpClient client)
		{
		}

		protected abstract void Serve(TcpClient client);

		// The header of an HTTP request, up to its blank line; null when the connection ends first or it is too long.
		protected static string ReadHead(NetworkStream stream)
		{
			List<byte> bytes = new List<byte>();
			while (true)
			{
				int b = stream.ReadByte();
				if (b < 0 || bytes.Count > 65536)
					return null;
				bytes.Add((byte)b);
				int n = bytes.Count;
				if (n >= 4 && bytes[n - 4] == 13 && bytes[n - 3] == 10 && bytes[n - 2] == 13 && bytes[n - 1] == 10)
					return Encoding.ASCII.GetString(bytes.ToArray(), 0, n - 4);
			}
		}
	}
}
