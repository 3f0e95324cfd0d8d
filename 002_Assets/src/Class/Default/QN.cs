using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using GameCore;
namespace A
{
	public sealed class QN
	{
		public QN(Stream input)
		{
			this.stream = input;
			this.objects = new Queue<UnityEngine.Object>();
		}
		public QN(UnityEngine.Object[] references, Stream input)
		{
			this.stream = input;
			this.objects = new Queue<UnityEngine.Object>(references);
		}
		public void B(int count)
		{
			if (this.stream.Read(this.buffer, 0, count) != count)
			{
				throw new Exception("!");
			}
		}
		public ulong B()
		{
			this.B(8);
			return BitConverter.ToUInt64(this.buffer, 0);
		}
		public byte fzc()
		{
			this.B(1);
			return this.buffer[0];
		}
		public int fzd()
		{
			this.B(4);
			return BitConverter.ToInt32(this.buffer, 0);
		}
		public float fze()
		{
			this.B(4);
			return BitConverter.ToSingle(this.buffer, 0);
		}
		public bool fzf()
		{
			this.B(1);
			return this.buffer[0] != 0;
		}
		public Vector3 fzg()
		{
			return new Vector3(this.fze(), this.fze(), this.fze());
		}
		public Color fzh()
		{
			return new Color(this.fze(), this.fze(), this.fze(), this.fze());
		}
		public Color C()
		{
			return new Color32(this.fzc(), this.fzc(), this.fzc(), this.fzc());
		}
		public string fzi()
		{
			this.B(2);
			int length = BitConverter.ToUInt16(this.buffer, 0);
			byte[] bytes = new byte[length];
			if (this.stream.Read(bytes, 0, length) != length)
			{
				throw new Exception("!!");
			}
			string text = Encoding.UTF8.GetString(bytes);
			return Localizer.Translate(text);
		}
		public void B(out GameObject result)
		{
			result = (this.objects.Dequeue() as GameObject);
		}
		public void B(out AnimationClip result)
		{
			result = (this.objects.Dequeue() as AnimationClip);
		}
		protected readonly Stream stream;
		private readonly byte[] buffer = new byte[8];
		protected readonly Queue<UnityEngine.Object> objects = new Queue<UnityEngine.Object>();
	}
	public static class RN
	{
		public static void B(this QN reader, out ulong value)
		{
			value = reader.B();
		}
		public static void B(this QN reader, out int value)
		{
			value = reader.fzd();
		}
		public static void B(this QN reader, out float value)
		{
			value = reader.fze();
		}
		public static void B(this QN reader, out bool value)
		{
			value = reader.fzf();
		}
		public static void B(this QN reader, out Vector3 value)
		{
			value = reader.fzg();
		}
		public static void B(this QN reader, out Color value)
		{
			value = reader.fzh();
		}
		public static void B(this QN reader, out Color32 value)
		{
			value = reader.C();
		}
		public static void B(this QN reader, out string value)
		{
			value = reader.fzi();
		}
		public static void B(this QN reader, out KYB value)
		{
			value = KYB.B(reader.fzd());
		}
		public static void B(this QN reader, out OUB value)
		{
			value = OUB.B(reader.fze());
		}
		public static void B(this QN reader, out ZTB value)
		{
			value = (ZTB)reader.fzd();
		}
		public static void B(this QN reader, out DUB value)
		{
			value = (DUB)reader.fzd();
		}
		public static void B(this QN reader, out WTB value)
		{
			value = (WTB)reader.fzd();
		}
		public static void B(this QN reader, out YTB value)
		{
			value = (YTB)reader.fzd();
		}
		public static void B(this QN reader, out XTB value)
		{
			value = (XTB)reader.fzd();
		}
		public static void B(this QN reader, out MXB value)
		{
			value = (MXB)reader.fzd();
		}
		public static void B(this QN reader, out VTB value)
		{
			value = (VTB)reader.fzd();
		}
		public static void B(this QN reader, out UTB value)
		{
			value = (UTB)reader.fzd();
		}
		public static void B(this QN reader, out FUB value)
		{
			value = (FUB)reader.fzd();
		}
		public static void B(this QN reader, out EUB value)
		{
			value = (EUB)reader.fzd();
		}
		public static void B(this QN reader, out AUB value)
		{
			value = (AUB)reader.fzd();
		}
		public static void B(this QN reader, out CUB value)
		{
			value = (CUB)reader.fzd();
		}
		public static void B(this QN reader, out BUB value)
		{
			value = (BUB)reader.fzd();
		}
		public static void B<T>(this QN reader, out T[] values, Func<T> read)
		{
			int count = reader.fzd();
			values = new T[count];
			for (int i = 0; i < count; i++)
			{
				values[i] = read();
			}
		}
	}
}
