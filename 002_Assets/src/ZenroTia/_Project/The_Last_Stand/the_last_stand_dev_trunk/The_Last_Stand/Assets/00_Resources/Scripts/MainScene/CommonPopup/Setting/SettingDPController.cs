using UnityEngine;
using DATA;
using DataChef;
using DataChef.TableEngine;

/// <summary>
/// Shows or hides Target by comparing one setting value with a fixed string, once at Start.
/// ShowCondition wins when both conditions are set. With neither set, the active state is left as
/// it is.
/// </summary>
public class SettingDPController : MonoBehaviour
{
	public GameObject Target;
	public string SettingKey = string.Empty;

	// 다음 한 줄의 코드 중 하나만 선택해 주세요.
	public string ShowCondition = string.Empty;
	public string HideCondition = string.Empty;


	void Start()
	{
		// Target 없으면 자기 꺼라도 끕니다.
		if (Target == null)
			Target = gameObject;
		
		string value = GameData.Instance.GetSettingData (SettingKey);
		
		// 뿌리는 조건
		if (!string.IsNullOrEmpty (ShowCondition)) {
			Target.SetActive (ShowCondition == value);
		} else if (!string.IsNullOrEmpty (HideCondition)) {
			Target.SetActive (HideCondition != value);
		}
		
	}
}
