namespace A
{
	/// <summary>
	/// LINE SDK 의 응답 글자 (jsonString) 를 읽는다: B() 로 해석하고, frr(키) 는 맨 위 항목의 글자,
	/// B(키) 는 그 항목의 노드 (빈 키는 응답의 결과 메시지 "RstMsg").
	/// </summary>
	public sealed class TB
	{
		public string jsonString;

		private XB root;

		public void B()
		{
			this.root = string.IsNullOrEmpty(this.jsonString) ? new XB() : XB.Parse(this.jsonString);
		}

		public string frr(string key)
		{
			XB node = this.root == null ? null : this.root.get_C(key);
			return node == null ? null : node.get_D();
		}

		public XB B(string key)
		{
			if (this.root == null)
			{
				return null;
			}
			return this.root.get_C(string.IsNullOrEmpty(key) ? "RstMsg" : key);
		}
	}
}
