/*
 * Runs a message popup: it shows one button set, sets the text, and runs the confirm or cancel
 * callback once when clicked. Callers pick the button set before adding callbacks, since most Set
 * methods clear both callbacks. The confirm callback can be delayed by setDelay, whose value stays
 * in force for later confirms.
 */
using System;
using UnityEngine;
using Util;

public class MessageController : MonoBehaviour
{
	public UILabel messageLabel;
	public GameObject alertObject;
	public GameObject compoundObject;
	public GameObject goldObject;
	public GameObject gemObject;
	public GameObject ticketObject;
	public GameObject leagueTicketObject;
	public GameObject buddyObject;
	public GameObject confirmObject;
	public MainViewController.confirmCallBack _ccb;
	public MainViewController.cancelCallBack _clcb;
	/// <summary>
	/// Seconds to wait before running the confirm callback; 0 runs it at once.
	/// </summary>
	private float _delay;

	private void setBtnLayer(GameObject go)
	{
		// Activates only the object equal to go. alertObject is required; the other objects are
		// skipped when unassigned.
		this.alertObject.SetActive(this.alertObject.Equals(go));
		bool flag = this.compoundObject != null;
		if (flag)
		{
			this.compoundObject.SetActive(this.compoundObject.Equals(go));
		}
		bool flag2 = this.goldObject != null;
		if (flag2)
		{
			this.goldObject.SetActive(this.goldObject.Equals(go));
		}
		bool flag3 = this.gemObject != null;
		if (flag3)
		{
			this.gemObject.SetActive(this.gemObject.Equals(go));
		}
		bool flag4 = this.ticketObject != null;
		if (flag4)
		{
			this.ticketObject.SetActive(this.ticketObject.Equals(go));
		}
		bool flag5 = this.confirmObject != null;
		if (flag5)
		{
			this.confirmObject.SetActive(this.confirmObject.Equals(go));
		}
		bool flag6 = this.leagueTicketObject != null;
		if (flag6)
		{
			this.leagueTicketObject.SetActive(this.leagueTicketObject.Equals(go));
		}
		bool flag7 = this.buddyObject != null;
		if (flag7)
		{
			this.buddyObject.SetActive(this.buddyObject.Equals(go));
		}
	}

	public void SetAlert()
	{
		this.setBtnLayer(this.alertObject);
		this._ccb = null;
		this._clcb = null;
	}

	public void SetCompound()
	{
		this.setBtnLayer(this.compoundObject);
		this._ccb = null;
		this._clcb = null;
	}

	public void SetGold()
	{
		this.setBtnLayer(this.goldObject);
		this._ccb = null;
		this._clcb = null;
	}

	public void SetGem()
	{
		this.setBtnLayer(this.gemObject);
		this._ccb = null;
		this._clcb = null;
	}

	public void SetTicket()
	{
		this.setBtnLayer(this.ticketObject);
		this._ccb = null;
		this._clcb = null;
	}

	public void SetLeagueTicket()
	{
		this.setBtnLayer(this.leagueTicketObject);
		this._ccb = null;
		this._clcb = null;
	}

	public void SetConfirm()
	{
		// SetConfirm and SetBuddy keep any callbacks already added, unlike the other setters.
		this.setBtnLayer(this.confirmObject);
	}

	public void SetBuddy()
	{
		this.setBtnLayer(this.buddyObject);
	}

	public void setMessage(string message)
	{
		this.messageLabel.text = message;
	}

	public void addConfirmCallback(MainViewController.confirmCallBack ccb)
	{
		this._ccb = ccb;
	}

	public void addCancelCallback(MainViewController.cancelCallBack clcb)
	{
		this._clcb = clcb;
	}

	public void clickConfirm()
	{
		bool flag = this._ccb != null;
		if (flag)
		{
			// With no delay the callback runs now and is cleared, so later clicks do nothing until
			// a new callback is added. Otherwise it runs and is cleared after _delay seconds.
			bool flag2 = this._delay == 0f;
			if (flag2)
			{
				this._ccb();
				this._ccb = null;
			}
			else
			{
				GameExtensions.InvokeDelayed(this, delegate
				{
					this._ccb();
					this._ccb = null;
				}, this._delay);
			}
		}
	}

	public void clickCancel()
	{
		bool flag = this._clcb != null;
		if (flag)
		{
			// Runs the cancel callback once, then clears it.
			this._clcb();
			this._clcb = null;
		}
	}

	public void clickCancel2()
	{
	}

	public void setDelay(float delay)
	{
		this._delay = delay;
	}
}
