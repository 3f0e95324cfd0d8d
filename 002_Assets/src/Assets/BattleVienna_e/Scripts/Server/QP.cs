using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using LitJson2;

namespace A
{
	/// <summary>
	/// 게임 서버에 보내는 HTTP 요청 하나.
	/// <para>new QP("user_resource/login") 로 경로를 정하고, B/C(이름, 값) 으로 파라미터를 더한 뒤
	/// B(콜백, ...) 로 BR.anp + 경로에 POST 한다. 파라미터는 form(application/x-www-form-urlencoded)으로 보내며,
	/// 문자열과 숫자는 그대로, 그 밖의 값(리스트 등)은 JSON 으로 보낸다. 접속이 인증된 뒤에는
	/// uuid, checksum, user_seq 를 함께 보낸다.</para>
	/// <para>응답 본문(텍스트)은 YO 를 거쳐 메인 스레드에서 콜백에 전달된다. HTTP 오류나 접속 실패는
	/// 오류 콜백(없으면 로그)에 메시지로 전달된다.</para>
	/// </summary>
	public sealed class QP
	{
		private static readonly HttpClient client = new HttpClient();

		private readonly string path;
		private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

		public QP(string path)
		{
			this.path = path;
		}

		// 문자열이 아닌 값(숫자, 리스트 …)의 파라미터
		public void B(string key, object value)
		{
			parameters.Add(new KeyValuePair<string, string>(key, ToText(value)));
		}

		// 문자열 파라미터
		public void C(string key, object value)
		{
			parameters.Add(new KeyValuePair<string, string>(key, ToText(value)));
		}

		// 보내고, 응답 텍스트를 callback 에 넘긴다
		public void B(YO.VO callback, Action<string> onError)
		{
			Send(1, delegate(string text) { callback(text); }, onError);
		}

		// 보내고, 응답을 T 로 읽어 callback 에 넘긴다 (T 가 string 이면 텍스트 그대로)
		public void B<T>(Action<T> callback, Action<string> onError)
		{
			Send(1, delegate(string text) { callback(Parse<T>(text)); }, onError);
		}

		// 보내고, 응답을 T 로 읽어 callback 에 넘긴다. 접속이 실패하면 tries 번까지 다시 보낸다
		public void B<T>(Action<T> callback, int tries, Action<string> onError)
		{
			Send(tries, delegate(string text) { callback(Parse<T>(text)); }, onError);
		}

		// 보내고, 응답(JSON)을 T 로 읽어 callback 에 넘긴다
		public void C<T>(Action<T> callback, Action<string> onError)
		{
			Send(1, delegate(string text) { callback(Parse<T>(text)); }, onError);
		}

		// 파라미터 없이 path 에 보내고, 응답(JSON)을 T 로 읽어 callback 에 넘긴다
		public static void C<T>(string path, Action<T> callback, Action<string> onError)
		{
			new QP(path).C<T>(callback, onError);
		}

		// 마스터 데이터 표 name 을 현재 언어로 받는 요청 (경로 "resource/" + name, 파라미터 lang_type)
		public static QP Resource(string name)
		{
			QP request = new QP("resource/" + name);
			request.C("lang_type", MR.B());
			return request;
		}

		// A.GlobalData 의 ServerQuery.GetData: 마스터 데이터 표 name 을 현재 언어로 다시 받는다 (Resource);
		// 받으면 RESULT 가 true 인 결과를 callback 에 넘긴다
		public static void GetData(string name, Action<VLB> callback, Action<string> onError)
		{
			Resource(name).Send(1, delegate(string text)
			{
				VLB result = new VLB();
				result.RESULT = true;
				callback(result);
			}, onError);
		}

		private static T Parse<T>(string text)
		{
			if (typeof(T) == typeof(string))
			{
				return (T)(object)text;
			}
			return JsonMapper.ToObject<T>(text);
		}

		private static string ToText(object value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			if (value is string)
			{
				return (string)value;
			}
			if (value is bool)
			{
				return (bool)value ? "true" : "false";
			}
			if (value is IConvertible)
			{
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			return JsonMapper.ToJson(value);
		}

		private void Send(int tries, Action<string> onText, Action<string> onError)
		{
			List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>(parameters);
			if (!string.IsNullOrEmpty(NetworkManager.GetUUID()))
			{
				form.Add(new KeyValuePair<string, string>("uuid", NetworkManager.GetUUID()));
				form.Add(new KeyValuePair<string, string>("checksum", NetworkManager.GetChecksum()));
				form.Add(new KeyValuePair<string, string>("user_seq", NetworkManager.GetUserSeq().ToString(CultureInfo.InvariantCulture)));
			}
			string url = BR.anp + path;
			YO pump = YO.alf;
			GameLog.Trace("request: " + url);
			GameLog.Trace("request form: " + string.Join(" ", parameters));
			Interlocked.Increment(ref YO.Waiting);
			Task.Run(async delegate
			{
				try
				{
					await Post(url, form, tries, pump, onText, onError);
				}
				finally
				{
					Interlocked.Decrement(ref YO.Waiting);
				}
			});
		}

		private static async Task Post(string url, List<KeyValuePair<string, string>> form, int tries, YO pump, Action<string> onText, Action<string> onError)
		{
			string error = null;
			for (int i = 0; i < Math.Max(1, tries); i++)
			{
				try
				{
					using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form)))
					{
						string text = await response.Content.ReadAsStringAsync();
						if (response.IsSuccessStatusCode)
						{
							pump.B(delegate { onText(text); });
							return;
						}
						error = string.IsNullOrEmpty(text) ? ((int)response.StatusCode).ToString() : text;
						break;
					}
				}
				catch (Exception ex)
				{
					error = ex.Message;
				}
			}
			pump.B(delegate
			{
				GameLog.Trace("request failed: " + url + " : " + error);
				if (onError != null)
				{
					onError(error);
				}
			});
		}
	}
}
