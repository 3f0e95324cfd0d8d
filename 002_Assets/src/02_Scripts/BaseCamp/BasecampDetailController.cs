using UnityEngine;

// 베이스캠프 화면 (13_BaseCamp/Main) 의 자세히 보기: 목록에서 고른 캠프의 그림, 이름, 레벨, 설명.
// setBasecamp: 고른 캠프를 보여 준다. setBasecamp2: 보여 주던 캠프가 바뀌었을 때 (다른 캠프, 레벨 업) 다시 그리고,
// 같은 캠프의 레벨이 올랐으면 LevelUPEffect 를 켠다. getUserBaseCamp: 보여 주고 있는 캠프.
public class BasecampDetailController : MonoBehaviour
{
	public UISprite baseCampThumbSprite;
	public UILabel baseCampLevelLabel;
	public UILabel baseTitleLabel;
	public UILabel descriptionLabel;
	public GameObject LevelUPEffect;

	private A.UserBaseCamp userBaseCamp = null;

	public void setBasecamp( A.UserBaseCamp userBaseCamp )
	{
		if( userBaseCamp == null )
		{
			return;
		}

		this.userBaseCamp = userBaseCamp;

		if( this.LevelUPEffect != null )
		{
			this.LevelUPEffect.SetActive( false );
		}

		this.draw();
	}

	public void setBasecamp2( A.UserBaseCamp userBaseCamp )
	{
		if( userBaseCamp == null )
		{
			return;
		}

		bool levelUp = this.userBaseCamp != null
			&& this.userBaseCamp.USER_BASE_CAMP_SEQ == userBaseCamp.USER_BASE_CAMP_SEQ
			&& this.userBaseCamp.LEVEL < userBaseCamp.LEVEL;

		this.userBaseCamp = userBaseCamp;

		if( this.LevelUPEffect != null )
		{
			this.LevelUPEffect.SetActive( levelUp );
		}

		this.draw();
	}

	public A.UserBaseCamp getUserBaseCamp()
	{
		return this.userBaseCamp;
	}

	private void draw()
	{
		if( this.baseCampLevelLabel != null )
		{
			this.baseCampLevelLabel.text = "LV" + this.userBaseCamp.LEVEL;
		}

		A.LMB campInfo = MainDataManager.GetBaseCampDataMng().GetBaseCampVO( this.userBaseCamp.BASE_CAMP_IDX );
		if( campInfo == null )
		{
			return;
		}

		if( this.baseCampThumbSprite != null )
		{
			this.baseCampThumbSprite.spriteName = "Basecamp_" + campInfo.THUMB_SPRITE_NAME;
			this.baseCampThumbSprite.color = this.userBaseCamp.IS_ENABLE ? A.LMB.ENABLE_COLOR : A.LMB.CURRENT_COLOR;
		}

		if( this.baseTitleLabel != null )
		{
			this.baseTitleLabel.text = campInfo.NAME;
		}

		if( this.descriptionLabel != null )
		{
			this.descriptionLabel.text = campInfo.B( this.userBaseCamp.LEVEL );
		}
	}
}
