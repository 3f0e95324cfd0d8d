/*
 * Turns a LevelRewardInfo into an icon and a localized line, chosen by REWARD_TYPE. Each branch
 * localizes a template, then replaces its token with REWARD_VALUE. The [FFFF6B]…[-] markup colors
 * only the number. SUMMON and any unknown type use the gift-box sprite, and the unknown case also
 * writes the raw REWARD_TYPE into the text.
 */
using UnityEngine;

public class LevelUpRewardValueController : MonoBehaviour {
    public UILabel valueLabel;
    public UISprite IconSprite;

    public void setLevelUPReward(A.LevelRewardInfo lr) {
        string valueStr = "";

        if (lr.REWARD_TYPE == "GEM") {
            A.JR.B(IconSprite, "GEM");
            // Because Replace runs after Localize, translated templates must keep the exact token,
            // or the value never appears.
            valueStr = ("보석 [FFFF6B]_GEM_[-]개 획득").Localize().Replace("_GEM_", lr.REWARD_VALUE.ToString());
        } else if (lr.REWARD_TYPE == "GOLD") {
            A.JR.B(IconSprite, "GOLD");
            // GOLD is the only type with group separators; for example, 12000 shows as 12,000.
            valueStr = ("[FFFF6B]_VALUE_[-] 골드 획득").Localize().Replace("_VALUE_", string.Format("{0:#,0}", lr.REWARD_VALUE));
        } else if (lr.REWARD_TYPE == "TICKET") {
            A.JR.B(IconSprite, "TICKET");
            valueStr = ("모험티켓 [FFFF6B]_TICKET_[-]개 획득").Localize().Replace("_TICKET_", lr.REWARD_VALUE.ToString());
        } else if (lr.REWARD_TYPE == "L_TICKET") {
            A.JR.B(IconSprite, "L_TICKET");
            valueStr = ("리그티켓 [FFFF6B]_TICKET_[-]개 획득").Localize().Replace("_TICKET_", lr.REWARD_VALUE.ToString());
        } else if (lr.REWARD_TYPE == "TICKET_COUNT") {
            // The bag-expansion types reuse the icons of their ticket types.
            A.JR.B(IconSprite, "TICKET");
            valueStr = ("모험티켓 가방 [FFFF6B]_TICKET_COUNT_[-]개 확장").Localize().Replace("_TICKET_COUNT_", lr.REWARD_VALUE.ToString());
        } else if (lr.REWARD_TYPE == "L_TICKET_COUNT") {
            A.JR.B(IconSprite, "L_TICKET");
            valueStr = ("리그티켓 가방 [FFFF6B]_L_TICKET_COUNT_[-]개 확장").Localize().Replace("_L_TICKET_COUNT_", lr.REWARD_VALUE.ToString());
        } else if (lr.REWARD_TYPE == "A_PT") {
            A.JR.B(IconSprite, "A_PT");
            valueStr = ("회원포인트 [FFFF6B]_A_PT_[-]점 획득").Localize().Replace("_A_PT_", lr.REWARD_VALUE.ToString());
        } else if (lr.REWARD_TYPE == "F_PT") {
            A.JR.B(IconSprite, "F_PT");
            valueStr = ("우정포인트 [FFFF6B]_F_PT_[-]점 획득").Localize().Replace("_F_PT_", lr.REWARD_VALUE.ToString());
        } else if (lr.REWARD_TYPE == "SUMMON") {
            IconSprite.spriteName = "Icon_GiftBox";
            valueStr = ("뽑기권 [FFFF6B]_VALUE_[-]개 획득").Localize().Replace("_VALUE_", lr.REWARD_VALUE.ToString());
        } else {
            IconSprite.spriteName = "Icon_GiftBox";
            valueStr = ("_TYPE_ [FFFF6B]_COUNT_[-]개 획득").Localize().
                Replace("_TYPE_", lr.REWARD_TYPE).
                Replace("_COUNT_", lr.REWARD_VALUE.ToString());
        }

        valueLabel.text = valueStr;
    }
}
