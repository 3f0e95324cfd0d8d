/*
 * Drop source entry: indices for the drop, its parent and its item, type codes and display names,
 * a thumbnail name, an ENTERABLE flag, and a generic IDX and TYPE pair.
 */
namespace A
{
	public sealed class TMB : BLB
	{
		public int DROP_IDX;

		public int DROP_PARENT_IDX;

		public int DROP_ITEM_IDX;

		public string DROP_TYPE = string.Empty;

		public string DROP_TYPE_NAME = string.Empty;

		public string THUMBNAIL = string.Empty;

		public string DROP1_NAME = string.Empty;

		public string DROP2_NAME = string.Empty;

		public string DROP_ITEM_TYPE = string.Empty;

		public bool ENTERABLE;

		public int IDX;

		public string TYPE = string.Empty;
	}
}
