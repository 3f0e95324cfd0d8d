using A;
using UnityEngine;

public class HeroInfoBoxController : MonoBehaviour
{

	// Use this for initialization
	private void Start()
	{

	}

	// Update is called once per frame
	private void Update()
	{

	}

	/// <summary>
	/// Each time this box closes, the hero popup at this fixed scene path, if present, runs
	/// doSkillLevelUp.
	/// </summary>
	private void OnDisable()
	{
		//여기서 갱신
		GameObject popHero = RR.B("World/Scene/UI Root (2D)/Camera/04_Team/99_Popup/Popup_Hero");
		if (popHero != null)
		{
			if (popHero.GetComponent<UnitInfoController>() != null)
			{
				popHero.GetComponent<UnitInfoController>().doSkillLevelUp();
			}
		}



	}
}
