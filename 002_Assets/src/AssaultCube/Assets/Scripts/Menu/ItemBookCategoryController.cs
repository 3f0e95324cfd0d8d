/*
 * Shows an item book category heading with an owned/total counter. A name is set first by one of
 * the set methods. setAllCount then fixes the total and shows the owned count as 0. Each addMine
 * call raises the owned count by one and rewrites both the count label and the heading.
 */
using UnityEngine;
using System;
using A;
public class ItemBookCategoryController : MonoBehaviour {
	public UILabel typeLabel;
	public UILabel countLabel;
	private string cate_name = string.Empty;
	private int all_cnt = 0;
	private int mine_cnt = 0;

	public void setCategory(int type, int slot) {
		String type_nm = KR.B(type, slot);
		typeLabel.text = type_nm;
		cate_name = type_nm;
	}
	
	public void setCategoryName(string nm) {
		cate_name = nm;
		typeLabel.text = nm;
	}

	public void setEssenceCategory(int type) {
		string type_nm = MR.B("장비제작재료");
		// Any type other than 2, 3 or 4 keeps the first name.
		if (type == 2) type_nm = MR.B("전직재료");
		if (type == 3) type_nm = MR.B("성장재료");
		if (type == 4) type_nm = MR.B("기타재료");
		typeLabel.text = type_nm;
		cate_name = type_nm;
	}
	
	public void setAllCount(int cnt) {
		all_cnt = cnt;
		countLabel.text = "0/"+cnt;
		// The [FEF668]…[-] markup colours the owned number; with a total of 5 the heading ends in
		// " ([FEF668]0[-]/5)".
		typeLabel.text = cate_name+" ([FEF668]0[-]/"+cnt+")";
	}
	
	public void addMine() {
		mine_cnt++;
		countLabel.text = ""+mine_cnt+"/"+all_cnt;
		typeLabel.text = cate_name+" ([FEF668]"+mine_cnt+"[-]/"+all_cnt+")";
	}
	
	public void hideCount() {
		countLabel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Brings the owned count back to 0 while keeping the total, so the counter can be refilled
	/// with addMine.
	/// </summary>
	public void setZero() {
		mine_cnt = 0;
		this.countLabel.text = ""+mine_cnt+"/"+all_cnt;
		typeLabel.text = cate_name+" ([FEF668]"+mine_cnt+"[-]/"+all_cnt+")";
	}
}
