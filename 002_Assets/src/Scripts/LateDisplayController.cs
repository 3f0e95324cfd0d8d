using UnityEngine;

// 결과 화면의 늦게 보이는 층 (버튼들): delayDisplay(초) 가 지나면 켠다 (ResultDefeatArenaController)
public class LateDisplayController : MonoBehaviour
{
	public void delayDisplay(float delay)
	{
		this.Invoke("display", delay);
	}

	private void display()
	{
		base.gameObject.SetActive(true);
	}
}
