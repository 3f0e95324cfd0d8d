namespace GameCore
{
	/// <summary>
	/// 게임 서버의 X.509 인증서 (DER). SocketManager.SendKey 가 그 공개 키로 세션 키 (AES) 를 암호화해 보낸다.
	/// 이 인증서는 서버 대역 (stubs/GameServer) 을 위해 만든 자체 서명 인증서이며, 개인 키는 대역이 가진다
	/// (stubs/GameServer/socket-key.pem).
	/// </summary>
	public static class ServerCertificate
	{
		public static readonly byte[] Data = System.Convert.FromBase64String(
			"MIIDRzCCAi+gAwIBAgIUZC6/bclFakkn9JBAqGNW+NTKT9MwDQYJKoZIhvcNAQELBQAwMjESMBAGA1UEAwwJbG9jYWxob3N0MRww" +
			"GgYDVQQKDBNHYW1lU2VydmVyIHN0YW5kLWluMCAXDTI2MTIxMDIyMjQxMFoYDzIxMjYxMTE2MjIyNDEwWjAyMRIwEAYDVQQDDAls" +
			"b2NhbGhvc3QxHDAaBgNVBAoME0dhbWVTZXJ2ZXIgc3RhbmQtaW4wggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQDK84/a" +
			"F+tmRzp+76wizxXeLb7RM8TLC7Rea63dl8GwMWe8b+Ue2J2qCJIeEHuQ642hFhOu/uROgInlXKoWFhRruY8QjFr0PX6POf4D20cL" +
			"QAftgSFmPzchBfJheRuE0gTDDt3XHuxLeyIsCyqt6LVPkk17YdpCbcqCZfdOOi/p6sSU+v6uvYEOxVlC7NV8YgQxh5oYJPIfbA2r" +
			"6v0UQ7eDFd9F/Lud9iz/79y1yq6sfpsTtZ6/UEcuQdwmaiYFOXkWlvzeK0Yj/eW8u9+VvRSFL5PcDqV/CVcmtLVj067hAQGNckQg" +
			"cWREgNJH5FLJWe9cCHGHye8HwF1teJfMHHpbAgMBAAGjUzBRMB0GA1UdDgQWBBTdVEYsTDAPuL2bnZ4zeW356g4t8DAfBgNVHSME" +
			"GDAWgBTdVEYsTDAPuL2bnZ4zeW356g4t8DAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4IBAQBA+RadR7Fsm1sZil0d" +
			"G8fLCpNxdVexKVNdXNNV2F0Zh8O8ofgVo8w7oFXw0fb6RNDR8dXfMhWW+e3PHVzFND8rEKcwtcLyHqoAWpTLMGzx8kpXSJdyqZDh" +
			"jKfKMf7AhnFTQgL2Qow71IYdiEfV2YsuCYux7ThGIOW3u/zDAZq3sm+UzdtbUSmtRHFcu3cbxunKI8LwvEGm17ZgvocoOv+XgoCh" +
			"rJ+3hdqNdN78X0JMlGDlGK9GtfMeKxOUtxegF5MMNp6r53Vr9QLcNx29Q2Ox+GE8kQ7l9k6Xxz4LuVW+73O84mRaVgLMc1zYqxk2" +
			"KFQVNWhniGPoxEMK+KCIj27y");
	}
}
