// Stand-in for the game server's HTTP API (the client's A.QP and A.KP post to BR.anp + path, e.g.
// POST /sqnd/user_resource/login with a form body). Listens on 127.0.0.1 only. It is not the server: no game rules;
// each path is answered with the file data/<path>.json as it is (resource/<table> included, whatever the
// lang_type), or data/<user ID>/<path>.json where the user of the request's user_seq (users.json) has one,
// and a path without a file gets 404 with a JSON error body; data/<user ID>/after/<P>/ holds that user's answers once
// P was asked for (After). For a path that server.json's "chooses" names with a form field (the one that says what is
// asked: the user, the guild, the hero, the list), the request's value V of that field chooses <path>.<V>.json beside
// <path>.json, in each of those folders, and <path>.json answers where there is none (Found); the after-states of P so
// asked are data/<user ID>/after/<P>.<V>/ before data/<user ID>/after/<P>/. The fields that server.json's "keeps" names are
// given back as sent (Kept).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace GameServer
{
	public sealed class HttpApi : LoopbackListener
	{
		static readonly Regex SafePath = new Regex("^[A-Za-z0-9_\\-]+(/[A-Za-z0-9_\\-]+)*$");

		readonly ServerSettings settings;
		readonly TextWriter log;

		public HttpApi(ServerSettings settings, TextWriter log)
		{
			this.settings = settings;
			this.log = log;
		}

		public void Start()
		{
			Listen(settings.HttpPort, "GameServer HTTP");
		}

		// One request a connection (the answer closes it).
		protected override void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					NetworkStream stream = client.GetStream();
					client.ReceiveTimeout = 15000;
					string head = ReadHead(stream);
					if (head == null)
						return;
					string[] lines = head.Split(new string[] { "\r\n" }, StringSplitOptions.None);
					string[] requestLine = lines[0].Split(' ');
					if (requestLine.Length < 2)
					{
						Answer(stream, 400, Error("E_BAD_REQUEST", lines[0]));
						return;
					}
					int length = 0;
					bool expectContinue = false;
					for (int i = 1; i < lines.Length; i++)
					{
						int colon = lines[i].IndexOf(':');
						if (colon < 0)
							continue;
						string name = lines[i].Substring(0, colon).Trim().ToLowerInvariant();
						string value = lines[i].Substring(colon + 1).Trim();
						if (name == "content-length")
							int.TryParse(value, out length);
						else if (name == "expect" && value.ToLowerInvariant() == "100-continue")
							expectContinue = true;
					}
					if (expectContinue)
					{
						byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
						stream.Write(cont, 0, cont.Length);
					}
					byte[] body = new byte[length];
					int read = 0;
					while (read < length)
					{
						int n = stream.Read(body, read, length - read);
						if (n <= 0)
							break;
						read += n;
					}
					string target = requestLine[1];
					int query = target.IndexOf('?');
					if (query >= 0)
						target = target.Substring(0, query);
					string form = Encoding.UTF8.GetString(body, 0, read);
					string user = UserFolder(form);
					KeyValuePair<int, string> answer = AnswerFor(requestLine[0], Uri.UnescapeDataString(target), user, form);
					if (answer.Key == 200)
						answer = new KeyValuePair<int, string>(200, Kept(Uri.UnescapeDataString(target), form, user ?? "", answer.Value));
					Answer(stream, answer.Key, answer.Value);
				}
				catch (Exception e)
				{
					if (!stopping)
						log.WriteLine("game server: " + e.Message);
				}
			}
		}

		// The status and JSON body for a request of that method and path.
		public KeyValuePair<int, string> AnswerFor(string method, string target, string userFolder = null, string form = "")
		{
			if (method != "POST" && method != "GET")
				return new KeyValuePair<int, string>(405, Error("E_METHOD_NOT_ALLOWED", method));
			if (!target.StartsWith(settings.ApiPath))
				return NotFound(target);
			string path = target.Substring(settings.ApiPath.Length).TrimEnd('/');
			if (!SafePath.IsMatch(path))
				return NotFound(target);
			string choice = null;
			if (settings.Chooses.ContainsKey(path))
			{
				Match value = Regex.Match(form, "(?:^|&)" + Regex.Escape(settings.Chooses[path]) + "=([A-Za-z0-9_\\-]+)(?:&|$)");
				choice = value.Success ? value.Groups[1].Value : null;
			}
			string file = userFolder == null ? null : After(userFolder, path, choice) ?? Found(Path.Combine(settings.DataFolder, userFolder), path, choice);
			file = file ?? Found(settings.DataFolder, path, choice);
			if (userFolder != null && Asked != null)
				Asked(userFolder, path);
			if (file == null)
				return NotFound(target);
			return new KeyValuePair<int, string>(200, File.ReadAllText(file, Encoding.UTF8));
		}

		// The paths each user has asked for (with the value V chosen, or null), the latest last: once a user has asked
		// for path P, that user's data/<user ID>/after/<P>.<V>/<path>.json or else data/<user ID>/after/<P>/<path>.json
		// answers in place of <path>.json (the state after P, written as data: a summon's gems spent, a mail taken, the
		// member made master), from the latest P that has one.
		readonly Dictionary<string, List<KeyValuePair<string, string>>> asked = new Dictionary<string, List<KeyValuePair<string, string>>>();
		// told each (user ID, path) asked, as it is asked (the socket's pushes after it)
		public Action<string, string> Asked;

		string After(string user, string path, string choice)
		{
			lock (asked)
			{
				if (!asked.ContainsKey(user))
					asked[user] = new List<KeyValuePair<string, string>>();
				string found = null;
				for (int i = asked[user].Count - 1; i >= 0 && found == null; i--)
				{
					KeyValuePair<string, string> p = asked[user][i];
					if (p.Value != null)
						found = Found(Path.Combine(settings.DataFolder, user, "after", p.Key + "." + p.Value), path, choice);
					found = found ?? Found(Path.Combine(settings.DataFolder, user, "after", p.Key), path, choice);
				}
				asked[user].RemoveAll(a => a.Key == path);
				asked[user].Add(new KeyValuePair<string, string>(path, choice));
				return found;
			}
		}

		// The file of the path in that folder: <path>.<choice>.json where there is one, else <path>.json, else null.
		static string Found(string folder, string path, string choice)
		{
			string file = Path.Combine(folder, path.Replace('/', Path.DirectorySeparatorChar));
			if (choice != null && File.Exists(file + "." + choice + ".json"))
				return file + "." + choice + ".json";
			return File.Exists(file + ".json") ? file + ".json" : null;
		}

		// What a request to a path of settings.Keeps sets is remembered for that user, and later answers give it in place of
		// the file's value of that field (a top-level field of an answer that is a JSON object).
		readonly Dictionary<string, Dictionary<string, string>> kept = new Dictionary<string, Dictionary<string, string>>();

		string Kept(string target, string form, string user, string json)
		{
			lock (kept)
			{
				Dictionary<string, string> fields;
				if (settings.Keeps.TryGetValue(target.Substring(settings.ApiPath.Length).TrimEnd('/'), out fields))
					foreach (string pair in form.Split('&'))
					{
						string[] nameValue = pair.Split(new[] { '=' }, 2);
						string name = Uri.UnescapeDataString(nameValue[0].Replace('+', ' '));
						if (nameValue.Length == 2 && fields.ContainsKey(name))
						{
							if (!kept.ContainsKey(user))
								kept[user] = new Dictionary<string, string>();
							kept[user][fields[name]] = Uri.UnescapeDataString(nameValue[1].Replace('+', ' '));
						}
					}
				if (!kept.ContainsKey(user))
					return json;
				System.Text.Json.Nodes.JsonObject answer = System.Text.Json.Nodes.JsonNode.Parse(json) as System.Text.Json.Nodes.JsonObject;
				if (answer == null)
					return json;
				foreach (KeyValuePair<string, string> field in kept[user])
					if (answer.ContainsKey(field.Key))
					{
						long number;
						// a number in the file stays a number
						if (answer[field.Key] != null && answer[field.Key].GetValueKind() == System.Text.Json.JsonValueKind.Number && long.TryParse(field.Value, out number))
							answer[field.Key] = number;
						else
							answer[field.Key] = field.Value;
					}
				return answer.ToJsonString();
			}
		}

		// The ID (users.json) of the user whose user_seq the form body carries, or null.
		string UserFolder(string form)
		{
			Match seq = Regex.Match(form, "(?:^|&)user_seq=([0-9]+)");
			if (!seq.Success || !File.Exists(settings.UsersFile))
				return null;
			using (System.Text.Json.JsonDocument users = System.Text.Json.JsonDocument.Parse(File.ReadAllText(settings.UsersFile, Encoding.UTF8)))
				foreach (System.Text.Json.JsonProperty user in users.RootElement.EnumerateObject())
				{
					System.Text.Json.JsonElement value;
					if (user.Value.TryGetProperty("USER_SEQ", out value) && value.ToString() == seq.Groups[1].Value)
						return SafePath.IsMatch(user.Name) ? user.Name : null;
				}
			return null;
		}

		KeyValuePair<int, string> NotFound(string target)
		{
			log.WriteLine("game server: no data for " + target);
			return new KeyValuePair<int, string>(404, Error("E_NO_DATA", target));
		}

		static string Error(string code, string detail)
		{
			return "{\"RESULT\":false,\"RESULT_CODE\":\"" + code + "\",\"MESSAGE\":" + System.Text.Json.JsonSerializer.Serialize(detail) + "}";
		}

		static void Answer(NetworkStream stream, int status, string json)
		{
			byte[] body = Encoding.UTF8.GetBytes(json);
			string head = "HTTP/1.1 " + status + " " + Reason(status) + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes(head);
			stream.Write(headBytes, 0, headBytes.Length);
			stream.Write(body, 0, body.Length);
			stream.Flush();
		}

		static string Reason(int status)
		{
			switch (status)
			{
			case 200: return "OK";
			case 400: return "Bad Request";
			case 404: return "Not Found";
			case 405: return "Method Not Allowed";
			default: return "Error";
			}
		}
	}
}
