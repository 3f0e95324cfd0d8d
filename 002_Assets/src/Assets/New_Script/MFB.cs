/*
 * Static helpers for a Unity game that share no state except the cached set of seen keys and one
 * shared no-op timer action. They cover recording keys in PlayerPrefs, filling and cleaning
 * strings, mesh colour, screen and frame-rate setup, byte and sequence utilities, RSA signing and
 * checking with X.509 certificates, and Android storage queries. The methods are independent and
 * need no set call order; the key set is read from prefs on the first call to B(string) and kept
 * in memory after that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

using UnityEngine;
using GameCore;

namespace A
{
	public static class MFB
	{
		private static Action emptyAction;

		/// <summary>
		/// PlayerPrefs key under which all recorded keys are stored as one comma-joined string.
		/// </summary>
		private static readonly string seenKeysPrefKey = "xdgswddfg";

		/// <summary>
		/// Null until the first B(string) call fills it from prefs; after that it is the only copy
		/// that B reads and adds to.
		/// </summary>
		public static HashSet<string> cuz = null;

		#region Reflection
		public static void B(string key)
		{
			if (cuz == null)
			{
				// An empty stored value splits into a set holding one empty string, so "" counts
				// as already recorded.
				var stored = PlayerPrefsUtil.GetString(seenKeysPrefKey, string.Empty, false, false);
				cuz = new HashSet<string>(stored.Split(new char[]
				{
					','
				}));
			}
			// A key that is already present returns without writing prefs again.
			if (cuz.Contains(key))
			{
				return;
			}
			cuz.Add(key);
			// The whole set is rewritten on every new key; a key containing a comma comes back as
			// separate keys on the next load.
			var newValue = string.Join(",", cuz.ToArray());
			PlayerPrefsUtil.SetString(seenKeysPrefKey, newValue, false, false);
		}
		#endregion

		#region Template
		// {키} 부분을 replacer의 결과로 바꿔준다
		public static string B(string text, Func<string, string> replacer)
		{
			// Uses only the first '{' and the first '}' in the text, then recurses on what
			// follows: "a{x}b{y}" becomes "a" + replacer("x") + B("b{y}").
			var open = text.IndexOf('{');
			if (open < 0)
			{
				return text;
			}
			var close = text.IndexOf('}');
			// A missing '}', or one that comes before the first '{', stops all replacement, so
			// "}{x}" comes back unchanged.
			if (close <= open)
			{
				return text;
			}
			var key = text.Substring(open + 1, close - open - 1);
			return text.Substring(0, open) + replacer(key) + B(text.Substring(close + 1), replacer);
		}
		#endregion

		#region Vertex
		public static void B(MeshFilter meshFilter, Color32 color)
		{
			// MeshFilter.mesh gives this filter its own mesh instance, so the recolouring does not
			// reach other objects that share the asset.
			Mesh mesh = meshFilter.mesh;
			int vertexCount = mesh.vertexCount;
			Color32[] array = new Color32[vertexCount];
			for (int i = 0; i < vertexCount; i++)
			{
				array[i] = color;
			}
			mesh.colors32 = array;
			SkinnedMeshRenderer component = meshFilter.GetComponent<SkinnedMeshRenderer>();
			// A SkinnedMeshRenderer on the same object draws its sharedMesh, so it is pointed at
			// the recoloured instance.
			if (component != null && component.sharedMesh != mesh)
			{
				component.sharedMesh = mesh;
			}
		}
		#endregion

		#region Screen
		public static void B()
		{
			// Auto-rotation is allowed only between the two landscape orientations.
			Screen.orientation = ScreenOrientation.AutoRotation;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
		}
		#endregion

		#region TargetFPS
		public static void B(bool unlimited)
		{
			// -1 lets Unity use the platform's default rate; otherwise the rate is capped at 30.
			Application.targetFrameRate = ((!unlimited) ? 30 : -1);
		}
		#endregion

		#region Bytes
		public static bool B(byte[] first, byte[] second)
		{
			if (first == null || second == null)
			{
				// Two null arrays count as equal, and exactly one null counts as unequal.
				return first == second;
			}
			if (first.Length != second.Length)
			{
				return false;
			}
			var num = first.Length;
			for (var i = 0; i < num; i++)
			{
				if (first[i] != second[i])
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Thread
		public static Thread B(Action action)
		{
			// The thread is already started when it is returned, so the caller can only Join it or
			// check on it.
			var thread = new Thread(action.Invoke);
			thread.Start();
			return thread;
		}
		#endregion

		#region UserDataValue
		// target에 source를 합쳐준다
		public static void C(this WXB target, WXB source)
		{
			// Each listed field of target becomes the sum of both values: it is read through
			// KYB.C, added, and stored back through KYB.B, while source is only read.
			target.B = KYB.B(KYB.C(target.B) + KYB.C(source.B));
			target.C = KYB.B(KYB.C(target.C) + KYB.C(source.C));
			target.D = KYB.B(KYB.C(target.D) + KYB.C(source.D));
			target.E = KYB.B(KYB.C(target.E) + KYB.C(source.E));
			target.G = KYB.B(KYB.C(target.G) + KYB.C(source.G));
			target.H = KYB.B(KYB.C(target.H) + KYB.C(source.H));
			target.I = KYB.B(KYB.C(target.I) + KYB.C(source.I));
			target.J = KYB.B(KYB.C(target.J) + KYB.C(source.J));
			target.K = KYB.B(KYB.C(target.K) + KYB.C(source.K));
			target.M = KYB.B(KYB.C(target.M) + KYB.C(source.M));
			target.N = KYB.B(KYB.C(target.N) + KYB.C(source.N));
			target.O = KYB.B(KYB.C(target.O) + KYB.C(source.O));
			target.P = KYB.B(KYB.C(target.P) + KYB.C(source.P));
			target.Q = KYB.B(KYB.C(target.Q) + KYB.C(source.Q));
			target.R = KYB.B(KYB.C(target.R) + KYB.C(source.R));
			target.S = KYB.B(KYB.C(target.S) + KYB.C(source.S));
			target.U = KYB.B(KYB.C(target.U) + KYB.C(source.U));
		}
		#endregion

		#region Hash
		/// <summary>
		/// Example: fw 3, fx 1, fy 0, E 0 gives 6 - 1 + (0 ^ 65531) = 65536; the int math wraps on
		/// overflow.
		/// </summary>
		public static int B(this ZXB value)
		{
			var hash =
				(KYB.C(value.fw) * 2)
				- KYB.C(value.fx)
				+ (KYB.C(value.fy) ^ (KYB.C(value.E) ^ 65531));

			return hash;
		}
		#endregion

		#region bone
		public static Transform B(Transform root, string name)
		{
			// GetComponentsInChildren includes root itself, so root's direct children are checked
			// first; the first match in that walk wins, and null means none was found.
			foreach (var transform in root.GetComponentsInChildren<Transform>())
			{
				// FindChild looks only at direct children of each transform, so every depth is
				// covered through the outer loop.
				var transform2 = transform.FindChild(name);
				if (transform2 != null)
				{
					return transform2;
				}
			}
			return null;
		}
		#endregion

		#region Float
		public static float B(int value, int max)
		{
			// Only the upper end is capped: 3 of 4 gives 0.75, 5 of 4 gives 1, and a negative
			// value stays negative.
			return Mathf.Min(1f, (float)value / (float)max);
		}

		/// <summary>
		/// Walks both sequences in step, calling onBoth for each pair; once one runs out, the rest
		/// of the other goes to its only-callback.
		/// </summary>
		public static void B<TFirst, TSecond>(IEnumerable<TFirst> first, IEnumerable<TSecond> second, Action<TFirst, TSecond> onBoth, Action<TFirst> onFirstOnly, Action<TSecond> onSecondOnly)
		{
			var enumerator1 = first.GetEnumerator();
			var enumerator2 = second.GetEnumerator();
			while (true)
			{
				if (!enumerator1.MoveNext())
				{
					while (enumerator2.MoveNext())
					{
						onSecondOnly(enumerator2.Current);
					}
					break;
				}
				if (!enumerator2.MoveNext())
				{
					// enumerator1 has already moved onto an unpaired item, so do-while hands that
					// item over before moving on.
					do
					{
						onFirstOnly(enumerator1.Current);
					} while (enumerator1.MoveNext());
					break;
				}
				onBoth(enumerator1.Current, enumerator2.Current);
			}
		}

		#region CurveValue
		// 길이가 length인 구간의 가운데에서 최대값 peak가 되고, 양 끝으로 갈수록 줄어드는 값을 position 위치에서 구한다.
		public static int B(int peak, int position, int length)
		{
			// length must be at least 2, or num is 0 and the integer division throws.
			var num = length / 2;
			var num2 = position - num;
			// Example: peak 100, length 10, so num is 5. Position 5 gives 100, position 2 gives
			// 100 - 900/25 = 64, and position 0 gives 0. Positions outside the range go negative.
			var result = peak - (peak * (num2 * num2) / (num * num));
			return result;
		}
		#endregion

		#region Timer
		/// <summary>
		/// Returns a tick action meant to be called every frame. The start time is taken now,
		/// onProgress gets elapsed/duration in [0, 1), and onComplete runs once when time is up.
		/// </summary>
		public static Action B(float duration, Action<float> onProgress, Action onComplete)
		{
			// 타이머가 0이거나 다 측정되었으면 onComplete, 아니면 측정된 시간의 비와 함께 onProgress 호출
			// duration: 타이머 시간
			// onProgress: 타이머 시작부터 끝까지 호출되는 함수. (Time.time - 타이머 시작 시간) / 타이머 시간을 인자로 줌
			// onComplete: 타이머가 완료될 때 한 번 호출되는 함수
			var startTime = Time.time;
			var offsetedTime = duration;
			var onTimerComplete = false;
			System.Action timeout = () =>
			{
				var elapsed = Time.time - startTime;
				if (elapsed >= offsetedTime)
				{
					// Later ticks after completion do nothing, so onComplete fires only once.
					if (onTimerComplete)
					{
						return;
					}
					onTimerComplete = true;
					onComplete();
				}
				else
				{
					var t = elapsed / offsetedTime;
					onProgress(t);
				}
			};
			// Zero duration completes right away and returns a shared no-op, so ticking it is
			// harmless. A negative duration completes on the first tick.
			if (offsetedTime == 0f)
			{
				onComplete();
				if (MFB.emptyAction == null)
				{
					MFB.emptyAction = (() => { });
				}
				return emptyAction;
			}
			return timeout;
		}
		#endregion
		#endregion

		// current를 target 쪽으로 최대 step만큼 더하거나 빼줌
		public static int C(int current, int target, int step)
		{
			// Example: current 3, target 10, step 4 gives 7; current 8 with the same target and
			// step gives 10.
			if (Mathf.Abs(current - target) <= step)
			{
				return target;
			}
			return current < target ? Mathf.Min(current + step, target) : Mathf.Max(current - step, target);
		}

		#region Encryption
		public static byte[] gpl(string pem)
		{
			// The body starts after the first "-\n", the end of the header line, and stops at the
			// first "\n-"; the header must end with "\n" for this to work.
			var startIndex = pem.IndexOf("-\n") + 2;
			var endIndex = pem.IndexOf("\n-");
			var base64KeyString = pem.Substring(startIndex, endIndex - startIndex);
			// Line breaks inside the body, including the CR of CRLF files, are removed before
			// Base64 decoding.
			base64KeyString = base64KeyString.Replace("\n", string.Empty).Replace("\r", string.Empty);
			GameLog.Print(base64KeyString);
			var bytes = System.Convert.FromBase64String(base64KeyString);

			return bytes;
		}

		public static byte[] C(byte[] data, byte[] certificate, string password)
		{
			// certificate must be PKCS#12 data holding an RSA private key that opens with
			// password; the data is signed with SHA-256.
			var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(certificate, password, System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.PersistKeySet);
			var privateKeyInfo = cert.PrivateKey as System.Security.Cryptography.RSACryptoServiceProvider;
			return privateKeyInfo.SignData(data, System.Security.Cryptography.HashAlgorithm.Create("SHA256"));
		}

		public static bool B(byte[] signedData, byte[] PublicKeyString, byte[] signature)
		{
			var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(PublicKeyString);
			var publicKeyInfo = cert.PublicKey.Key as System.Security.Cryptography.RSACryptoServiceProvider;
			var hashAlgorithm = System.Security.Cryptography.HashAlgorithm.Create("SHA256");
			// Checks an RSA SHA-256 signature against the public key of the given certificate
			// bytes.
			var result = publicKeyInfo.VerifyData(signedData, hashAlgorithm, signature);
			// The caller's certificate array is changed: its first byte is set to 0 after the
			// check.
			PublicKeyString[0] = 0;
			return result;
		}
		#endregion

		public static string D(string fileName)
		{
			var text = Path.Combine(Application.streamingAssetsPath, fileName);
			return text.Contains("://") ? text : ("file://" + text);
		}

		public static string C(string text, string replacement = "?")
		{
			if (text == null)
			{
				return null;
			}
			StringBuilder stringBuilder = null;
			// Each surrogate pair, and each lone surrogate, is replaced with one replacement
			// string: "a😀b" becomes "a?b".
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (char.IsSurrogate(c))
				{
					if (stringBuilder == null)
					{
						// The builder starts with the i characters before the first surrogate;
						// until then nothing is copied.
						stringBuilder = new StringBuilder(text, 0, i, text.Length);
					}
					var t = stringBuilder.Append(replacement);
					if (i + 1 < text.Length)
					{
						// The pair's low half is skipped so that it does not produce a second
						// replacement.
						if (char.IsHighSurrogate(c) && char.IsLowSurrogate(text[i + 1]))
						{
							i++;
						}
					}
				}
				else if (stringBuilder != null)
				{
					var t2 = stringBuilder.Append(c);
				}
			}
			// The same instance comes back when nothing was replaced.
			return (stringBuilder == null) ? text : stringBuilder.ToString();
		}

		// 여유공간을 바이트로 반환
		public static long FreeSpace
		{
			get
			{
				// Uses Android's StatFs on the persistent data path, so this works only where
				// AndroidJavaObject is available.
				using (var androidJavaObject = new AndroidJavaObject("android.os.StatFs", new object[]
				{
					Application.persistentDataPath
				}))
				{
					// Both values are cast to long before they are multiplied, so the product does
					// not overflow int.
					return (long)androidJavaObject.Call<int>("getBlockSize", new object[0]) * (long)androidJavaObject.Call<int>("getAvailableBlocks", new object[0]);
				}
			}
		}

		private static readonly string[] sizeSuffixes = new string[]
		{
			"bytes",
			"KB",
			"MB",
			"GB",
			"TB",
			"PB",
			"EB",
			"ZB",
			"YB"
		};

		public static string B(long size)
		{
			if (size < 0L)
			{
				// A negative size is formatted as its magnitude with a leading minus.
				return "-" + MFB.B(-size);
			}
			if (size == 0L)
			{
				return "0.0 bytes";
			}
			// The unit index is the integer log base 1024: 1536 gives 1, so 1536/1024 prints as
			// "1.5 KB".
			var num = (int)Math.Log((double)size, 1024.0);
			var num2 = (decimal)size / (1L << num * 10);
			return string.Format("{0:n1} {1}", num2, sizeSuffixes[num]);
		}

		public static bool C()
		{
			// True only when the device model is in the semicolon list from this define and the OS
			// string starts with "Android OS 4.2.2".
			var inspectRoot = MainDataManager.GetDefineManager().gik("EX_DEVICE_MODEL_LIST");
			if (!string.IsNullOrEmpty(inspectRoot))
			{
				var exsistModels = inspectRoot.Split(';');
				if (exsistModels.Contains(SystemInfo.deviceModel))
				{
					if (SystemInfo.operatingSystem.StartsWith("Android OS 4.2.2"))
					{
						return true;
					}
				}
			}

			return false;
		}
	

		// 오브젝트마다 붙은 TComponent 를 TResult 로 (붙지 않은 오브젝트는 건너뛴다)
		public static IEnumerable<TResult> B<TComponent, TResult>(IEnumerable<GameObject> objects) where TComponent : Component
		{
			// Results are produced lazily. Destroyed or null objects are skipped, as are objects
			// whose TComponent is missing or cannot be cast to TResult.
			foreach (GameObject go in objects)
			{
				if (go == null)
				{
					continue;
				}
				TComponent component = go.GetComponent<TComponent>();
				if (component is TResult)
				{
					yield return (TResult)(object)component;
				}
			}
		}
	}
}
