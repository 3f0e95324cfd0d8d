using UnityEngine;
namespace A
{
	public sealed partial class PN
	{
		public readonly NSB ahk;
		public event ORB Changed;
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
