/*
 * Fills one hero-category header with the job icon, the category name for a job type, and an
 * owned/total hero count. setAllCount sets the total and shows zero owned. Each addMine call adds
 * one owned hero, and setZero clears the owned count while keeping the total.
 */
using UnityEngine;

public class HeroBookCategoryController : MonoBehaviour {
	public UISprite jobIconSprite;
	public UILabel	categoryLabel;
	public UILabel	heroCountLabel;
	
	int all_cnt;
	int mine_cnt;
	
	public void setCategory(int job_type) {
		A.KR.B(jobIconSprite, job_type);
		
		string category	= MainDataManager.instance.paragraphData.GetParagraphByGuid("rsGzYklt", "방어계열");
		// Any job type other than 2 to 5 keeps the default category text.
		switch(job_type) {
		case 2:
			category	= MainDataManager.instance.paragraphData.GetParagraphByGuid("oQRwFcx1", "타격계열");
			break;
		case 3:
			category	= MainDataManager.instance.paragraphData.GetParagraphByGuid("HbRWudib", "원거리계열");
			break;
		case 4:
			category	= MainDataManager.instance.paragraphData.GetParagraphByGuid("YsDItU1E", "마법계열");
			break;
		case 5:
			category	= MainDataManager.instance.paragraphData.GetParagraphByGuid("NQA4GmFO", "회복계열");
			break;
		}
		categoryLabel.text	= category;
	}
	
	public void setAllCount(int cnt) {
		all_cnt	= cnt;
		heroCountLabel.text	= "0/"+cnt;
	}
	
	public void addMine() {
		mine_cnt++;
		heroCountLabel.text	= mine_cnt + "/" + all_cnt;
	}
	
	public void setZero() {
		mine_cnt	= 0;
		heroCountLabel.text	= mine_cnt + "/" + all_cnt;
	}
}
