/*
 * Shows one job as a card in a job tree. setCardInfo fills the icon, name and unit preview for a
 * hero with that job. setNow, setSelected, setPassed and setDisable mark the card's state, and
 * setParentPosition places it beside the child cards it links to. Tapping it runs selectJob, which
 * sends its job index to the tree layer.
 */
using A;
using System.Collections.Generic;
using UnityEngine;

public class JobInfoCardController : MonoBehaviour
{
	public UISprite JobIconSprite;
	public UILabel JobNameLabel;
	public GameObject UnitLayer;
	public GameObject NowLayer;
	public GameObject SelectedLayer;
	public GameObject Type1LinkLayer;
	public GameObject Type2LinkLayer;
	public GameObject Type3LinkLayer;
	public GameObject Type1Arrow;
	public GameObject Type2Arrow1;
	public GameObject Type2Bridge1;
	public GameObject Type2Center;
	public GameObject Type2Bridge2;
	public GameObject Type2Arrow2;
	public GameObject Type3Arrow1;
	public GameObject Type3Bridge1;
	public GameObject Type3Arrow2;
	public GameObject Type3Bridge2;
	public GameObject Type3Arrow3;
	private int job_idx;

	public void setCardInfo(int hero_idx, int job_idx)
	{
		this.job_idx = job_idx;
		UnitInfo unitInfo = MainDataManager.GetStageManager().ggz(hero_idx);
		// JOB_IDX is assigned first, and JOB_TYPE and JOB_NAME are read after it.
		unitInfo.JOB_IDX = job_idx;
		KR.B(this.JobIconSprite, unitInfo.JOB_TYPE);
		this.JobNameLabel.text = unitInfo.JOB_NAME;
		SR.B(unitInfo, this.UnitLayer, true);
	}

	public void setNow()
	{
		this.NowLayer.SetActive(true);
	}

	public void setPassed()
	{
		this.JobNameLabel.color = new Color(1f, 1f, 1f, 1f);
	}

	public void setDisable()
	{
		this.JobNameLabel.color = new Color(0.77254903f, 0.60784316f, 0.42745098f, 1f);
	}

	public int getJobIdx()
	{
		return this.job_idx;
	}

	public void setSelected(bool sel)
	{
		this.SelectedLayer.SetActive(sel);
	}

	public void setParentPosition(Dictionary<int, GameObject> child_dic)
	{
		// Counts other than 1 to 3 leave the card where it is, with no link drawn.
		int childCount = child_dic.Count;
		if(childCount == 1)
		{
			this.setChildNode1(child_dic);
		}
		if (childCount == 2)
		{
			this.setChildNode2(child_dic);
		}
		if (childCount == 3)
		{
			this.setChildNode3(child_dic);
		}
	}

	public void setChildNode1(Dictionary<int, GameObject> child_dic)
	{
		this.Type1LinkLayer.SetActive(true);
		float y = 0f;
		// With one child the loop takes that child's y, so the card lines up with it at x 75.
		foreach (KeyValuePair<int, GameObject> current in child_dic)
		{
			y = current.Value.transform.localPosition.y;
		}
		base.gameObject.transform.localPosition = new Vector3(75f, y, -10f);
	}

	public void setChildNode2(Dictionary<int, GameObject> child_dic)
	{
		this.Type2LinkLayer.SetActive(true);
		// The bounds start at -500 and 0, so a child must sit above -500 to raise maxY and below 0
		// to lower minY. Children at 100 and -100 give y 0.
		float maxY = -500f;
		float minY = 0f;
		foreach (KeyValuePair<int, GameObject> current in child_dic)
		{
			float childY = current.Value.transform.localPosition.y;
			if (maxY < childY)
			{
				maxY = childY;
			}
			if (minY > childY)
			{
				minY = childY;
			}
		}
		float y = (minY + maxY) / 2f;
		base.gameObject.transform.localPosition = new Vector3(75f, y, -10f);
	}

	public void setChildNode3(Dictionary<int, GameObject> child_dic)
	{
		this.Type3LinkLayer.SetActive(true);
		float maxY = -500f;
		float minY = 0f;
		foreach (KeyValuePair<int, GameObject> current in child_dic)
		{
			float childY = current.Value.transform.localPosition.y;
			if (maxY < childY)
			{
				maxY = childY;
			}
			if (minY > childY)
			{
				minY = childY;
			}
		}
		// Same midpoint rule as setChildNode2, but the three-way link is drawn instead.
		float y = (minY + maxY) / 2f;
		base.gameObject.transform.localPosition = new Vector3(75f, y, -10f);
	}

	private void selectJob()
	{
		// SendMessage finds the receiver by the method name selectJobCard and passes job_idx as
		// its argument.
		RR.B("07_JobChangeLayer/01_JobTreeLayer").SendMessage("selectJobCard", this.job_idx);
	}
}
