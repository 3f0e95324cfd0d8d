using UnityEngine;

public class StageFPointRewardCardController : MonoBehaviour {
	public UILabel FPointLabel;
		
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setGoldValue( int f_point)
	{
		// "#,0" groups thousands: 1234567 is shown as 1,234,567.
		FPointLabel.text = string.Format ("{0:#,0}", f_point);
	}
}
