/*
 * One purchasable product: identifiers and display names, a float price with a currency string,
 * product values, flat-rate settings, per-language product and banner image URLs, a sale window
 * and purchase limits. Every string starts empty.
 */
namespace A
{
	public sealed class MMB : BLB
	{
		public string CHANNEL = string.Empty;

		public string ROUTE = string.Empty;

		public string PRODUCT_ID = string.Empty;

		public string PRODUCT_NAME = string.Empty;

		public string PRODUCT_DP_NAME = string.Empty;

		public string PAYMENT_DP_VALUE = string.Empty;

		public string PRODUCT_TYPE = string.Empty;

		public int PRODUCT_VALUE;

		public int C_PRODUCT_VALUE;

		public int F_PRODUCT_VALUE;

		public string CURRENCY = string.Empty;

		/// <summary>
		/// Stored as a float; PAYMENT_DP_VALUE is a separate string holding the text form.
		/// </summary>
		public float PAYMENT_VALUE;

		public string EXTERNAL_IMG_URL = string.Empty;

		public int CASH_PRODUCT_SEQ;

		public int FLAT_RATE_COUNT;

		public int FLAT_RATE_PRODUCT_VALUE;

		public string IS_FLAT_RATE = string.Empty;

		public int PRODUCT_IDX;

		public string SPRITE_NAME = string.Empty;

		public string PACKAGE_PRODUCT_INFO = string.Empty;

		/// <summary>
		/// One URL per language for five languages, each with a _BANNER counterpart below.
		/// </summary>
		public string IMG_URL_JA = string.Empty;

		public string IMG_URL_EN = string.Empty;

		public string IMG_URL_KO = string.Empty;

		public string IMG_URL_ZH_TW = string.Empty;

		public string IMG_URL_TH = string.Empty;

		public string IMG_URL_JA_BANNER = string.Empty;

		public string IMG_URL_EN_BANNER = string.Empty;

		public string IMG_URL_KO_BANNER = string.Empty;

		public string IMG_URL_ZH_TW_BANNER = string.Empty;

		public string IMG_URL_TH_BANNER = string.Empty;

		public string START_AT = string.Empty;

		public string END_AT = string.Empty;

		public string DELETED_YN = string.Empty;

		/// <summary>
		/// A long, unlike the string START_AT and END_AT.
		/// </summary>
		public long RE_PAYMENT_AT;

		/// <summary>
		/// Paired with PURCHASE_CNT. The two are plain ints, and nothing in this class relates
		/// them.
		/// </summary>
		public int MAX_PURCHASE_CNT;

		public int PURCHASE_CNT;
	}
}
