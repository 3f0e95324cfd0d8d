// Stand-in for UnityEngine.AndroidJavaObject: an object of a Java class on Android. There is no Java here:
// "android.os.StatFs" answers from the disk that holds its path, any other class answers the default value.
using System;
using System.IO;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>
		/// This block size is fixed, whereas Android's StatFs reports the file system's own.
		/// </summary>
		const int BlockSize = 4096;

		readonly string className;
		readonly object[] args;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args ?? new object[0];
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (className == "android.os.StatFs")
			{
				switch (methodName)
				{
					case "getBlockSize":
						return (T)Convert.ChangeType(BlockSize, typeof(T));
					case "getAvailableBlocks":
						return (T)Convert.ChangeType(Math.Min(FreeBytes() / BlockSize, int.MaxValue), typeof(T));
				}
			}
			return default(T);
		}

		long FreeBytes()
		{
			string path = args.Length > 0 && args[0] is string s && s.Length > 0 ? s : Directory.GetCurrentDirectory();
			try
			{
				return new DriveInfo(Path.GetFullPath(path)).AvailableFreeSpace;
			}
			catch (Exception)
			{
				return 0L;
			}
		}

		public void Dispose()
		{
		}
	}
}
