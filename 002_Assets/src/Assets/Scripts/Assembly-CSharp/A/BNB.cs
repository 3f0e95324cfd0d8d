/*
 * Bundles a gift for a friend with a GameObject. B(...) fills all four fields in one call, B()
 * returns this same instance, and gpw returns the stored GameObject.
 */
using UnityEngine;

namespace A
{
	public sealed class BNB : BLB
	{
		public GameObject gameObject;

		public ANB fr;

		public string gift_type = string.Empty;

		public int gift_quantity;

		public void B(GameObject target, ANB friend, string giftType, int giftQuantity)
		{
			this.gameObject = target;
			this.fr = friend;
			this.gift_type = giftType;
			this.gift_quantity = giftQuantity;
		}

		public BNB B()
		{
			return this;
		}

		public GameObject gpw()
		{
			return this.gameObject;
		}
	}
}
