/*
 * Shows one hero card in a unit list: portrait, frame, rank bar, job icon, a level label with any
 * buildup bonus, and dead and training overlays. setUnit fills it in infinite mode and can mark
 * the unit dead; setStageUnit fills it in stage mode and always clears the dead overlay. Both
 * store the unit and a training flag, which selectUnit reads to decide whether to pass the unit's
 * sequence number up the hierarchy. setDpJobtype filters the card by job type.
 */
using UnityEngine;
using System;

public class InfiniteCardController : MonoBehaviour {


	public UISprite HeroIconSprite;
	public UISprite RankIcon;
	public UISlider RankSlider;
	public UISprite FrameSprite;
	public UISprite JobTypeSprite;
	public GameObject SelectedLayer;
	public GameObject DeadLayer;
	public UILabel LevelLabel;
	public UILabel BuildupPtLabel;
    public GameObject TrainingLayer;

	UnitInfo unit;
    bool is_training = false;

    bool is_infinite = true;
    // Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
	}

	void setUnit(UnitInfo unit){
        is_infinite = true;
		this.unit = unit;

		HeroIconSprite.spriteName = unit.SPRITE_NAME;
	
		A.SR.C(FrameSprite, unit);
		A.SR.B(RankSlider, unit);
		// The slider fills over six ranks, so rank 3 gives 0.5 and rank 6 fills it.
		RankSlider.sliderValue = (float)unit.RANK / 6.0f;
		
		A.KR.B(JobTypeSprite, unit.JOB_TYPE);
		this.gameObject.name = unit.INFINITE_NAME;

		// A level of 12 with BUILDUP_PT 3 reads "12[00c8ff]+3[-]", with the bonus in a colour tag.
		// A bonus of 0 shows only "12".
		LevelLabel.text = unit.LEVEL + (unit.BUILDUP_PT > 0 ? "[00c8ff]+"+unit.BUILDUP_PT+"[-]" : string.Empty);
		BuildupPtLabel.gameObject.SetActive(false);

		HeroIconSprite.alpha = 1.0f;
		// The overlay shows only when the status string is exactly "DEAD".
		DeadLayer.SetActive(unit.INFINITE_STATUS == "DEAD");

        // Without a TrainingLayer the lookup is skipped, and is_training keeps its earlier value,
        // which starts as false.
        if (TrainingLayer != null)
        {
            A.UserTraining t = MainDataManager.instance.getTrainingData(unit.UNIT_SEQ);
            TrainingLayer.SetActive(t != null);
            is_training = t != null;
		}
	}

	public void setStageUnit(UnitInfo unit){
        is_infinite = false;
		this.unit = unit;

		HeroIconSprite.spriteName = unit.SPRITE_NAME;
	
		A.SR.C(FrameSprite, unit);
		A.SR.B(RankSlider, unit);
		RankSlider.sliderValue = (float)unit.RANK/6.0f;
		
		A.KR.B(JobTypeSprite, unit.JOB_TYPE);
		this.gameObject.name = unit.STAGE_CARD_NAME;

		LevelLabel.text = unit.LEVEL + (unit.BUILDUP_PT > 0 ? "[00c8ff]+"+unit.BUILDUP_PT+"[-]" : string.Empty);
		BuildupPtLabel.gameObject.SetActive(false);
		DeadLayer.SetActive(false);

        if (TrainingLayer != null)
        {
            A.UserTraining t = MainDataManager.instance.getTrainingData(unit.UNIT_SEQ);
            TrainingLayer.SetActive(t != null);
            is_training = t != null;
		}
	}

	void selectUnit(){
        if (is_training)
        {
            MainViewController.ToastAlert(GameCore.Localizer.Translate("훈련중인 영웅은 팀에 배치할 수 없습니다."));
        }

		// In stage mode the dead check is skipped. In infinite mode a "DEAD" unit is never
		// forwarded, and a training unit is never forwarded in either mode.
		if(is_infinite == false || (is_infinite && unit.INFINITE_STATUS != "DEAD"))
        if (is_training == false)
		{
			// The receiver is the great-grandparent transform, so the card must sit exactly three
			// levels below it.
			this.gameObject.transform.parent.parent.parent.SendMessage("selectUnit", unit.UNIT_SEQ);
        }
	}

	public void setSelected(bool selected){
		if(SelectedLayer != null)
		{
			SelectedLayer.SetActive(selected);
		}
	}

	/// <summary>
	/// 0 shows every card. Any other value shows only cards whose unit has that job type, so a unit
	/// must already be set.
	/// </summary>
	public void setDpJobtype(int job_type){
		if(job_type == 0)
		{
			this.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(unit.JOB_TYPE == job_type);
		}
	}

	public UnitInfo getUnit(){
		return unit;
	}
}
