using UnityEngine;

// 리그 화면 ("03_Plunder") 의 탭들: setTab5 는 다섯째 탭, 방어 기록을 보인다 (NoticeLogController 가 부른다)
public class PlunderTabController : MonoBehaviour
{
	public GameObject[] tabLayers;

	public void setTab5()
	{
		for (int i = 0; i < tabLayers.Length; i++)
		{
			tabLayers[i].SetActive(i == 4);
		}
	}
}
