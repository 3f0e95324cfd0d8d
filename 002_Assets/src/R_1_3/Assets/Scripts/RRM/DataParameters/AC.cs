using System.Collections.Generic;
using System.Text;

namespace A
{
	/// <summary>
	/// LINE SDK 요청·응답의 JSON 배열 노드. B: 항목을 붙인다, get_C(i): i 번째 항목, get_E(): 항목 수.
	/// </summary>
	public class AC : XB
	{
		private readonly List<XB> items = new List<XB>();

		public void B(XB item)
		{
			this.items.Add(item);
		}

		public override XB get_C(int index)
		{
			return index >= 0 && index < this.items.Count ? this.items[index] : null;
		}

		public override XB get_C(string key)
		{
			return null;
		}

		public override int get_E()
		{
			return this.items.Count;
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < this.items.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(',');
				}
				if (this.items[i] == null)
				{
					sb.Append("null");
				}
				else
				{
					this.items[i].Write(sb);
				}
			}
			sb.Append(']');
		}
	}
}
