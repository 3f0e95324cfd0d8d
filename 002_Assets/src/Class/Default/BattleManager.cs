using System;
using System.Collections;
using LitJson2;
using UnityEngine;
using Util;
namespace A
{
	public sealed class MN
	{
		public MN(BattleScript battle, string serverAddress, string stageId, string battleId, bool useAlternateExit)
		{
			ahi = useAlternateExit;
			ahf = serverAddress;
			ahg = stageId;
			ahh = battleId;
			ahc = battle;
			J = 1000;
			Application.runInBackground = true;
			this.Connect();
		}
		~MN()
		{
			B();
		}
		public void B()
		{
			if (connection == null)
			{
				return;
			}
			connection.B();
			connection = null;
		}
		private IEnumerator ReconnectLater()
		{
			if (closed)
			{
				yield break;
			}
			yield return new WaitForSeconds(1f);
			this.Connect();
			yield break;
		}
		private void Connect()
		{
			if (failed)
			{
				GameLog.Print("RoomManager: Failed");
				return;
			}
			if (gameOver)
			{
				GameLog.Print("RoomManager: GameOver");
				return;
			}
			GameLog.Print("Battle Server: " + ahf);
			RFB.gpo(ahf, delegate(RFB socket, RFB.NFB state, string message)
			{
				if (state == RFB.NFB.B)
				{
					connection = socket;
					GN request = new GN();
					request.stageId = ahg;
					request.battleId = ahh;
					request.authToken = BR.gbh();
					request.autoJobSkill = false;
					request.runeSkillIndex = MainDataManager.GetSpecialCharManager().gjj();
					string json = JsonMapper.ToJson(request);
					socket.B('I', GameExtensions.ToUtf8Bytes(json));
					if (resultSender != null)
					{
						resultSender();
					}
					return;
				}
				if (state == RFB.NFB.C)
				{
					while (true)
					{
						int available = socket.get_B();
						if (available < 5)
						{
							return;
						}
						char type = (char)socket.B(0);
						int length = socket.gpp(1);
						if (5 + length > available)
						{
							return;
						}
						if (type == 'E')
						{
							IN error = socket.B<IN>(5, length);
							int code = 0;
							string errorMessage = "Unknown";
							if (error != null)
							{
								code = error.code;
								errorMessage = error.msg;
							}
							if (code == 1 || code == 2)
							{
								if (ahi)
								{
									MainDataManager.GetLeagueManager().N();
								}
								else
								{
									MainDataManager.GetLeagueManager().M();
								}
							}
							else
							{
								MainViewController.AlertError(MR.B("서버에 오류가 발생했습니다. ") + errorMessage, OnServerErrorConfirmed, 0f);
							}
							socket.B();
							socket = null;
							closed = true;
							return;
						}
						if (type == 'I')
						{
							this.K = socket.gpp(5);
						}
						else
						{
							if (type == 'T')
							{
								J = socket.gpp(5);
								lastTickTime = Time.realtimeSinceStartup;
							}
							else
							{
								if (type == 'A')
								{
									int first = socket.gpp(5);
									int second = socket.gpp(9);
									int third = socket.gpp(13);
									int sequence = socket.gpp(17);
									if (sequence > lastActionSequence)
									{
										lastActionSequence = sequence;
										YM action = new YM(second, first, third);
										ahc.ftd().Add(action);
									}
								}
								else
								{
									if (type == 'P')
									{
										this.M++;
										agx = socket.C<FN>(5, length);
									}
									else
									{
										if (type == 'R')
										{
											if (agx.teams == null)
											{
												MainViewController.AlertError(MR.B("서버에 오류가 발생했습니다. ") + "No Team Available", OnNoTeamConfirmed, 0f);
												B();
												return;
											}
											agz = true;
											int readyValue = socket.gpp(5);
											GameLog.Print("Ready... " + readyValue);
										}
										else
										{
											if (type == 'F')
											{
												GameLog.Print("RoomManager: closed by server");
												closed = true;
												socket.B();
												return;
											}
										}
									}
								}
							}
						}
						socket.C(5 + length);
					}
				}
				else
				{
					B();
					Coroutine coroutine = MainDataManager.instance.StartCoroutine(ReconnectLater());
				}
			});
		}
		private void OnServerErrorConfirmed()
		{
			failed = true;
			MainDataManager.LoadLevel("LoadingScene");
		}
		private void OnNoTeamConfirmed()
		{
			failed = true;
			MainDataManager.LoadLevel("LoadingScene");
		}
		public void B(bool victory)
		{
			gameOver = true;
			if (resultSender == null)
			{
				resultSender = delegate
				{
					if (connection == null)
					{
						return;
					}
					HN report = new HN();
					report.content = ahc.fti();
					report.result = ((!victory) ? "defeat" : "victory");
					this.B(report);
					connection.B('E', (!victory) ? 0 : 1);
				};
			}
			resultSender();
		}
		public void B(object message)
		{
			if (connection == null)
			{
				return;
			}
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(JsonMapper.ToJson(message));
			connection.B('C', bytes);
		}
		public void D()
		{
			if (connection == null)
			{
				return;
			}
			int tick = ahc.I();
			if (J - tick < tickThreshold && I != tick && lastTickTime - Time.realtimeSinceStartup < 1f)
			{
				return;
			}
			if (tick <= I)
			{
				return;
			}
			I = tick;
			connection.B('T', tick);
		}
		public void B(int action)
		{
			if (connection == null)
			{
				return;
			}
			connection.B('A', action);
		}
		public float B(float speed)
		{
			if (gameOver)
			{
				return speed;
			}
			if (agx == null)
			{
				return speed;
			}
			if (agx.marginTicks <= 0)
			{
				return speed;
			}
			if (lastTickTime == 0f)
			{
				return speed;
			}
			int tick = ahc.I();
			if (tick >= J)
			{
				return speed;
			}
			float realtimeSinceStartup = Time.realtimeSinceStartup;
			float deadline = lastTickTime + II.C(ahc, agx.marginTicks);
			float factor = II.C(ahc, J - tick) / Mathf.Clamp(deadline - realtimeSinceStartup, 0.1f, 100f);
			factor = Mathf.Clamp(factor, 0.1f, 2f);
			return speed * factor;
		}
		public int I = 1000;
		public int J = int.MaxValue;
		public int K = int.MinValue;
		public int M;
		private int tickThreshold;
		private int lastActionSequence = -1;
		private float lastTickTime;
		public FN agx;
		private bool closed;
		public bool agz;
		private bool gameOver;
		private bool failed;
		public readonly BattleScript ahc;
		private RFB connection;
		private Action resultSender;
		public readonly string ahf;
		public readonly string ahg;
		public readonly string ahh;
		public readonly bool ahi;
		[GameCore.GameData]
		public sealed class FN
		{
			public EN[] teams;
			public int seed;
			public int marginTicks;
		}
		[GameCore.GameData]
		public sealed class GN
		{
			public bool autoJobSkill;
			public int runeSkillIndex;
			public string authToken;
			public string stageId;
			public string battleId;
		}
		[GameCore.GameData]
		public sealed class HN
		{
			public string cmd = "result";
			public string content = string.Empty;
			public string result = string.Empty;
		}
		[GameCore.GameData]
		public sealed class IN
		{
			public int code;
			public string msg;
		}
		[GameCore.GameData]
		public sealed class JN
		{
			public string cmd = "timeout";
		}
	}
}
