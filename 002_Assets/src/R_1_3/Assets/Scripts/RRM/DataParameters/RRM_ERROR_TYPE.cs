namespace A
{
	/// <summary>
	/// RRM 要求の結果のエラー種別 (DD.error_type).
	/// </summary>
	public enum RRM_ERROR_TYPE
	{
	}
}
