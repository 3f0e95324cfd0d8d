/*
 * Displays gem, gold, honor, ticket, league ticket, badge, friend point and league icon values
 * from MainDataManager.getUserInfo, refreshing on each CHANGE_USER_RESOURCE event. Counters go
 * through a NumberSpinner: the first fill and hidden labels take the value directly, while visible
 * ones interpolate toward it. Every frame, updateRemainTime counts down to the next ticket refill
 * from the stored update time, the server time gap and the refill interval, and asks
 * MainDataManager for a refresh once the countdown passes zero. Most labels are null-checked, so
 * one component serves panels that show only some resources. Purchase buttons spawn the
 * Popup_Purchase_Gem prefab with a type string.
 */
using UnityEngine;
using System;

public class UserResourceController : MonoBehaviour {

	public GameObject popupPayment;
	public UILabel gemLabel;
	public UILabel goldLabel;
	public UILabel ticketLabel;
	public UILabel ticketMaxLabel;
	public UILabel ticketTimeLabel;
	public GameObject ticketLayer;
	
	public UILabel l_ticketLabel;
	public UILabel l_ticketMaxLabel;
	public UILabel l_ticketTimeLabel;

	public UILabel honorLabel;
	public UILabel badgeLabel;

	public UISprite leagueIconSprite;
	public UILabel friendPointLabel;

	private MainDataManager userDataMgr;
	/// <summary>
	/// The latest resource snapshot, read every frame by updateRemainTime and by getGold.
	/// </summary>
	private A.UserInfo userResource;

	/// <summary>
	/// Set when a refresh request is sent and cleared on the next CHANGE_USER_RESOURCE, so each
	/// countdown expiry sends one request. Both timers share this flag, so a request sent by one
	/// blocks the other until new data arrives.
	/// </summary>
	private bool updated;

	// Use this for initialization
	void Start () {
		InitUserInfoDataManager ();
	}
	
	// Update is called once per frame
	void Update () {
		updateRemainTime ();
	}

	void InitUserInfoDataManager() {
		userDataMgr = MainDataManager.instance;
		userDataMgr.addEventListener (MainDataManager.DataEvent.CHANGE_USER_RESOURCE, gameObject, 
			changeUserResourceInfo);
		initUserResourceInfo ();
	}

	void initUserResourceInfo()
	{
		// Passing true makes the first fill set every counter directly instead of interpolating.
		updateUserResourceInfo (true);
	}

	void changeUserResourceInfo()
	{
		updated = false;
		// Clearing updated lets an expired countdown request again once this new data is in.
		updateUserResourceInfo (false);
	}

	void updateUserResourceInfo(bool is_init)
	{
		userResource = userDataMgr.getUserInfo();

		// A null snapshot leaves every label as it was.
		if (userResource != null) {
			if (gemLabel != null) {
				// On the first fill, or when the label is hidden, the value is set at once;
				// otherwise the spinner interpolates to it.
				if(is_init || !gemLabel.gameObject.activeInHierarchy)
				{
					gemLabel.GetComponent<NumberSpinner>().SetValueNow(userResource.GEM);
				}
				else
				{
					gemLabel.GetComponent<NumberSpinner>().BeInterpolatedTo(userResource.GEM);
				}
			}
			
			if (goldLabel != null) {
				if(is_init || !goldLabel.gameObject.activeInHierarchy)
				{
					goldLabel.GetComponent<NumberSpinner>().SetValueNow(userResource.GOLD);
				}
				else
				{
					goldLabel.GetComponent<NumberSpinner>().BeInterpolatedTo(userResource.GOLD);
				}
			}
			
			if (honorLabel != null) {
				honorLabel.text = userResource.HONOR + "";
			}
			
			if (ticketLabel != null) {
				if(is_init || !ticketLabel.gameObject.activeInHierarchy)
				{
					ticketLabel.GetComponent<NumberSpinner>().SetValueNow(userResource.TICKET);
				}
				else
				{
					ticketLabel.GetComponent<NumberSpinner>().BeInterpolatedTo(userResource.TICKET);
				}
				// With TICKET 3 and TICKET_COUNT 5, the spinner goes to 3 and the max label reads
				// "/5".
				ticketMaxLabel.text = "/" + userResource.TICKET_COUNT;
				chkTicketRemainTime();
			}

			if (l_ticketLabel != null) {
				if(is_init || !l_ticketLabel.gameObject.activeInHierarchy)
				{
					l_ticketLabel.GetComponent<NumberSpinner>().SetValueNow(userResource.L_TICKET);
				}
				else
				{
					l_ticketLabel.GetComponent<NumberSpinner>().BeInterpolatedTo(userResource.L_TICKET);
				}
				l_ticketMaxLabel.text = "/" + userResource.L_TICKET_COUNT;
				chkL_TicketRemainTime();
			}

			if (leagueIconSprite != null)
			{
				leagueIconSprite.spriteName = userResource.LeagueImage;
			}

			if (badgeLabel != null)
			{
				// The badge shown depends on this GameObject's name: Badge_Arena uses A_BADGE,
				// Badge_Boss uses B_BADGE, and any other name uses BADGE. The "{0:n0}" format adds
				// group separators and no decimals, so 12345 becomes "12,345" under an English
				// culture.
				if(gameObject.transform.name == "Badge_Arena")
				{
					badgeLabel.text = string.Format("{0:n0}", userResource.A_BADGE);
				}
				else if(gameObject.transform.name == "Badge_Boss")
				{
					badgeLabel.text = string.Format("{0:n0}", userResource.B_BADGE);
				}
				else
				{
					badgeLabel.text = string.Format("{0:n0}", userResource.BADGE);
				}
			}

			if (friendPointLabel != null)
			{
				friendPointLabel.text = string.Format("{0:n0}", userResource.F_PT);
			}
		}
	}

	void setTicketCount()
	{
		if (ticketLabel == null) {
			return ;
		}
		
		ticketLabel.GetComponent<NumberSpinner> ().BeInterpolatedTo (userResource.TICKET);
		ticketMaxLabel.text = "/" + userResource.TICKET_COUNT;
		chkTicketRemainTime ();
	}

	void setLeagueTicketCount()
	{
		if (l_ticketLabel == null) {
			return ;
		}
		
		l_ticketLabel.GetComponent<NumberSpinner> ().BeInterpolatedTo (userResource.L_TICKET);
		l_ticketMaxLabel.text = "/" + userResource.L_TICKET_COUNT;
		chkL_TicketRemainTime ();
	}

	void chkTicketRemainTime() {
	}
	
	void chkL_TicketRemainTime() {
	}

	void updateRemainTime(){
		if (ticketTimeLabel != null) {
			// When the count is at or above the cap, there is no countdown: the label reads "Full"
			// and the layer is hidden.
			if (userResource.TICKET >= userResource.TICKET_COUNT) {
				ticketTimeLabel.text = "Full";
				if(ticketLayer != null)
				{
					ticketLayer.SetActive(false);
				}
				return;
			}
			else {
				if(ticketLayer != null)
				{
					ticketLayer.SetActive(true);
				}

				DateTime nowDate = DateTime.Now;
				DateTime updateDate = DateTime.Parse(userResource.TICKET_UPDATE_AT);

				// Elapsed time is now minus the update time minus timeGap. With an update at
				// 10:00:00, the time now 10:07:30 and no gap, that is 7m30s; a 10-minute interval
				// then leaves 2m30s, shown as "02:30".
				TimeSpan span = nowDate.Subtract(updateDate).Subtract(userDataMgr.timeGap);
				
				TimeSpan peioziTime = TimeSpan.FromMinutes(userResource.TICKET_MINUTE_GAP).Subtract(span);

				if (peioziTime.TotalSeconds >= 0) {
					ticketTimeLabel.text = form (peioziTime.Minutes) + ":" + form (peioziTime.Seconds);
				} else {
					// Once the countdown goes negative, a single refresh is requested until the
					// next resource change clears updated.
					if(!updated)
					{
						GameLog.Print("UPDATE TICKET!");

						updated = true;
						userDataMgr.requestTicketUpdate ();
					}
				}
			}
		}

		// Same countdown for league tickets, using the L_ fields, the same ticketLayer and the
		// same updated flag.
		if (l_ticketTimeLabel != null) {
			if (userResource.L_TICKET >= userResource.L_TICKET_COUNT) {
				l_ticketTimeLabel.text = "Full";
				if(ticketLayer != null)
				{
					ticketLayer.SetActive(false);
				}
				return;
			}
			else {
				if(ticketLayer != null)
				{
					ticketLayer.SetActive(true);
				}

				DateTime nowDate = DateTime.Now;
				DateTime updateDate = DateTime.Parse(userResource.L_TICKET_UPDATE_AT);

				TimeSpan span = nowDate.Subtract(updateDate).Subtract(userDataMgr.timeGap);
				
				TimeSpan peioziTime = TimeSpan.FromMinutes(userResource.L_TICKET_MINUTE_GAP).Subtract(span);

				if (peioziTime.TotalSeconds >= 0) {
					l_ticketTimeLabel.text = form (peioziTime.Minutes) + ":" + form (peioziTime.Seconds);
				} else {
					if(!updated)
					{
						GameLog.Print("UPDATE TICKET!");

						updated = true;
						userDataMgr.requestLeagueTicketUpdate ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Pads to two digits: 7 gives "07" and 12 gives "12". It is called with the Minutes and
	/// Seconds of a non-negative span, so it gets values from 0 to 59.
	/// </summary>
	public string form(int f){
		if (f >= 10) {
			return f + "";
		} else {
			return "0" + f;
		}
	}

	public int getGold(){
		return userResource.GOLD;
	}

	/// <summary>
	/// Each call instantiates a new popup from Resources and passes "TICKET" to its setType.
	/// </summary>
	public void goExchangeTicket()
	{

		GameObject popup = Instantiate(Resources.Load("99_PopUp/03_Center_PopUp/Popup_Purchase_Gem", typeof(GameObject))) as GameObject;
		popup.SetActive (true);

		popup.GetComponent<PaymentGemMainController> ().setType ("TICKET");
	}

	public void goExchangeGold()
	{
		GameObject popup = Instantiate(Resources.Load("99_PopUp/03_Center_PopUp/Popup_Purchase_Gem", typeof(GameObject))) as GameObject;
		popup.SetActive (true);

		popup.GetComponent<PaymentGemMainController> ().setType ("GOLD");
	}

	public void goExchangeLeagueTicket ()
	{
		GameObject popup = Instantiate(Resources.Load("99_PopUp/03_Center_PopUp/Popup_Purchase_Gem", typeof(GameObject))) as GameObject;
		popup.SetActive (true);

		popup.GetComponent<PaymentGemMainController> ().setType ("TICKET");
	}

	public void showPurchaseGem()
	{
		GameObject popup = Instantiate(Resources.Load("99_PopUp/03_Center_PopUp/Popup_Purchase_Gem", typeof(GameObject))) as GameObject;
		popup.SetActive (true);

		popup.GetComponent<PaymentGemMainController> ().setType ("GEM");
	}
}
