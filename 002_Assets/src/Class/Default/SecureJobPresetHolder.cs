using UnityEngine;
namespace A
{
	public sealed partial class PN
	{
		public readonly NSB ahk;
		// 룬을 가진 팀
		public readonly KO ahj;
		// 룬의 조건에 맞는 팀의 살아 있는 유닛
		public readonly System.Collections.Generic.List<SM> ahl = new System.Collections.Generic.List<SM>();
		public event ORB Changed;
		public PN(KO owner, NSB rune)
		{
			this.ahj = owner;
			this.ahk = rune;
			this.RefreshTargets(null);
			owner.add_C(new KO.BO(this.RefreshTargets));
		}
		// 팀의 유닛이 바뀌면 룬의 대상을 다시 모은다
		private void RefreshTargets(SM changed)
		{
			this.ahl.Clear();
			foreach (SM unit in this.ahj.aiv)
			{
				if (unit.C())
				{
					continue;
				}
				foreach (MSB condition in this.ahk.B())
				{
					if (PN.B(unit, condition))
					{
						this.ahl.Add(unit);
						break;
					}
				}
			}
			this.RaiseChanged(this.ahl.Count);
		}
		public static PN B(KO owner)
		{
			NSB rune = SecureJobPreset.fzt(owner.ajq);
			if (rune == null)
			{
				return null;
			}
			return new PN(owner, rune);
		}
		public static bool B(SM unit, MSB condition)
		{
			return (condition.I() && unit.fuu() == BUB.E) || (condition.G() && unit.fuu() == BUB.G) || (condition.H() && unit.fuu() == BUB.C) || (condition.E() && unit.fuu() == BUB.B) || (condition.D() && unit.fuu() == BUB.D);
		}
		public bool B()
		{
			return this.ahl.Count > 0;
		}
		public bool C()
		{
			return this.ahl.Count != 0 && KYB.C(this.ahj.aje) >= this.ahk.C();
		}
		public bool D()
		{
			return false;
		}
		private void RaiseChanged(int value)
		{
			if (this.Changed != null)
			{
				this.Changed();
			}
		}
	}
}
