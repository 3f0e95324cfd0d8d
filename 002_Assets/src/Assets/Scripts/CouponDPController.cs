/*
 * Keeps this object active only when the AOS_COUPON_DP define value is exactly "Y".
 */
using UnityEngine;

public class CouponDPController : MonoBehaviour
{
	void Start ()
	{
	    string adsOpenState = MainDataManager.GetDefineManager().gik("AOS_COUPON_DP");
        gameObject.SetActive(adsOpenState == "Y");
	}
}
