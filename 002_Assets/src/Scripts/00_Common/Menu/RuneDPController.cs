/*
 * Displays one rune with a current-rune mark and a change button. With autoSetting on, each enable
 * loads the rune whose index gjj returns; RuneListController instead passes runes in through
 * setRuneInfo. Every setRune call refreshes the mark. A special-char manager event registered in
 * Start also reloads the rune and rechecks the mark. changeRune sends this rune's index to gji and
 * hides the button.
 */
using UnityEngine;

public class RuneDPController : MonoBehaviour {

	public UISprite runeIconSprite;
	public UILabel runeNameLabel;
	public UILabel runeDescriptionLabel;
	public GameObject ChangeButton;
	
	public GameObject currentMarkLayer;
	
	private A.RuneInfo thisRune;

	/// <summary>
	/// When true, enabling this object replaces any rune set earlier with the rune that gjj picks.
	/// </summary>
	public bool autoSetting = true;
	
	void Start () {

		MainDataManager.GetSpecialCharManager().B(A.VY.SY.B, this.gameObject, new A.VY.TY(updateRune));
	}

	void OnEnable()
	{
		loadRune();
	}

	private void loadRune()
	{
		if(autoSetting)
		{
			int rune_index = MainDataManager.GetSpecialCharManager().gjj();

			A.RuneInfo myRune = MainDataManager.GetSpecialCharManager().gjh(rune_index);

			setRune(myRune);
		}
	}

	private void updateRune()
	{
		loadRune();
		checkMark();
	}
	
	private void setRune(A.RuneInfo rune)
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
			int rune_index = MainDataManager.GetSpecialCharManager().gjj();

			// The mark shows and the button hides exactly when this rune's index equals the one
			// gjj returns. Both steps are skipped when currentMarkLayer is unset.
			currentMarkLayer.SetActive(thisRune.RUNE_IDX == rune_index);
			ChangeButton.SetActive(!(thisRune.RUNE_IDX == rune_index));
		}
	}

	public void setRuneInfo(A.RuneInfo rune)
	{
		setRune(rune);
	}

	public void showRuneInfo()
	{

	}

	public void changeRune()
	{
		MainDataManager.GetSpecialCharManager().gji( thisRune.RUNE_IDX );
		ChangeButton.SetActive(false);
	}
}
