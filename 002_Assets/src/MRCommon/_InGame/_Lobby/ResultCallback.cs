// 결제 SDK 가 돌려주는 결과 (JSON: error_code, error_msg)
public class ResultCallback
{
	/// <summary>
	/// Named as the JSON keys they are read from, so renaming them breaks the mapping.
	/// </summary>
	public string error_code;
	public string error_msg;
}
