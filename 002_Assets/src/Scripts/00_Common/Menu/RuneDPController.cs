using UnityEngine;

public class RuneDPController : MonoBehaviour {

	public UISprite runeIconSprite;
	public UILabel runeNameLabel;
	public UILabel runeDescriptionLabel;
	public GameObject ChangeButton;
	
	public GameObject currentMarkLayer;
	
	private UserRune thisRune;

	public bool autoSetting = true;
	
	void Start () {

		MainDataManager.instance.AddEventHandler(RuneEvent.RUNE_UPDATE, this.gameObject, new RuneDataManager._updateRuneHandler(updateRune));
	}

	void OnEnable()
	{
		loadRune();
	}

	private void loadRune()
	{
		if(autoSetting)
		{
			int rune_index = MainDataManager.instance.get_cur_rune_index();

			UserRune myRune = MainDataManager.instance.get_rune_info_by_idx(rune_index);

			setRune(myRune);
		}
	}

	private void updateRune()
	{
		loadRune();
		checkMark();
	}
	
	private void setRune(UserRune rune)
	{
		thisRune = rune;

		runeIconSprite.spriteName = rune.SPRITE_NAME;
		
		if(runeNameLabel != null)
		{
			runeNameLabel.text = rune.NAME;
		}
		
		if(runeDescriptionLabel != null)
		{
			runeDescriptionLabel.text = rune.DESCRIPTION;
		}

		checkMark();
	}

	private void checkMark()
	{
		if(currentMarkLayer != null)
		{
			int rune_index = MainDataManager.instance.get_cur_rune_index();

			currentMarkLayer.SetActive(thisRune.RUNE_IDX == rune_index);
			ChangeButton.SetActive(!(thisRune.RUNE_IDX == rune_index));
		}
	}

	public void setRuneInfo(UserRune rune)
	{
		setRune(rune);
	}

	public void showRuneInfo()
	{

	}

	public void changeRune()
	{
		MainDataManager.instance.set_cur_rune_index( thisRune.RUNE_IDX );
		ChangeButton.SetActive(false);
	}
}
