/*
 * Sends the typed coupon code to MainDataManager.processCoupon and reports the result in a toast
 * from cbProcessCoupon. On success the panel is hidden and the input is cleared. On failure, four
 * known RESULT_CODE strings map to their own translated messages, and any other code gets a
 * general error message.
 */
using UnityEngine;
using GameCore;

public class PromotionController : MonoBehaviour 
{
    public UIInput couponCode;

    public void processCoupon()
    {
        string sCode = couponCode.text;

        // Null or empty input is rejected locally with a toast and no request is made. A code made
        // only of whitespace still passes this check.
        if (string.IsNullOrEmpty(sCode))
        {
            MainViewController.ToastAlert(Localizer.Translate("쿠폰 코드를 입력해 주세요."));
            return;
        }

        MainDataManager.instance.processCoupon(sCode, cbProcessCoupon);
    }

    private void cbProcessCoupon(A.VLB result)
    {
        string Msg = string.Empty;

        if (result.RESULT)
        {
            Msg = Localizer.Translate("쿠폰에 따른 보상을 완료하였습니다. 편지함을 확인해 주세요.");

            // The panel is deactivated before the input is cleared, and the toast below is still
            // shown afterwards.
            gameObject.SetActive(false);

            couponCode.text = string.Empty;
        }
        else
        {
            switch (result.RESULT_CODE)
            {
                // 유효한 쿠폰 코드가 아닙니다.
                case "E_COUPON_NONE":
                    Msg = Localizer.Translate("유효한 쿠폰 코드가 아닙니다.");
                    break;

                // 해당 쿠폰의 최대 발급 개수를 초과하였습니다.
                case "E_COUPON_EXCEED_MAX_COUNT":
                    Msg = Localizer.Translate("해당 쿠폰의 최대 발급 개수를 초과하였습니다.");
                    break;

                // 쿠폰 유효 기간이 아닙니다.
                case "E_COUPON_NOT_VALID_DATE":
                    Msg = Localizer.Translate("쿠폰 유효 기간이 아닙니다.");
                    break;

                // 유저별 지급할 수 있는 최대 개수 초과
                case "E_COUPON_EXCEED_MAX_COUNT_PER_USER":
                    Msg = Localizer.Translate("유저별 지급할 수 있는 최대 개수를 초과하였습니다.");
                    break;

                default:
                    Msg = Localizer.Translate("쿠폰 처리 진행 중 오류가 발생했습니다.");
                    break;
            }
        }

        // Every path sets Msg, so each result produces exactly one toast.
        MainViewController.ToastAlert(Msg);
    }

}
