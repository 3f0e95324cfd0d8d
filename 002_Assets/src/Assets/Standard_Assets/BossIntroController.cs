using UnityEngine;

public class BossIntroController : MonoBehaviour {

	/// <summary>
	/// boss名称text
	/// </summary>
	public UILabel BossNameLabel;
	/// <summary>
	/// boss说明text
	/// </summary>
	public UILabel BossDescriptionLabel;
	/// <summary>
	/// boss形象
	/// </summary>
	public UITexture HeroTexture;
	
	/// <summary>
	/// Sets the hero.
	/// </summary>
	/// <param name="unit_info">unit</param>
	public void setHero(UnitInfo unit_info) 
	{
		BossNameLabel.text = unit_info.HERO_NAME;
		BossDescriptionLabel.text = unit_info.HERO.HERO_DIALOG;
		// The image is loaded by SPRITE_NAME. All three fields must be assigned in the inspector.
		FQ.B(HeroTexture, unit_info.SPRITE_NAME, true,null);
	}
}
