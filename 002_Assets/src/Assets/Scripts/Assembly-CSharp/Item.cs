/*
 * Item definition with base stats, sixteen S_ bonus stats, and a matching NM_ label for each S_
 * stat. The labels are filled from MR.B when an Item is constructed. B and SPRITE_NAME turn ICON
 * into a four-character sprite name, which UMB.B reads for equipped items.
 */
using A;

public class Item : BLB
{
	public int ITEM_IDX;

	public int SLOT;

	public int TYPE;

	public int RANK;

	public string NAME = string.Empty;

	public int JOB_TYPE;

	public string ICON = string.Empty;

	public int COST_GOLD;

	public int STAMINA;

	public int STRENGTH;

	public int INTELLIGENCE;

	public int AGILITY;

	public int S_HP;

	public int S_PATT;

	public int S_MATT;

	public int S_HEAL_POWER;

	public int S_PDEF;

	public int S_MDEF;

	public int S_CRI_POWER;

	public int S_ATT_SPEED;

	public int S_HITRATE_POWER;

	public int S_DODGE_POWER;

	public int S_P_PENETRATION;

	public int S_M_PENETRATION;

	public int S_DAMAGE_REDUCE_POWER;

	public int S_SKILL_ATTACK_SPEED;

	public int S_REGISTCC;

	public int S_REGISTDISEASE;

	/// <summary>
	/// Every NM_ initializer runs at construction, so each new Item makes sixteen MR.B calls with
	/// fixed keys.
	/// </summary>
	public string NM_HP = MR.B("HP");

	public string NM_PATT = MR.B("물리공격");

	public string NM_MATT = MR.B("마법공격");

	public string NM_HEAL_POWER = MR.B("치유량");

	public string NM_PDEF = MR.B("물리방어");

	public string NM_MDEF = MR.B("마법방어");

	public string NM_CRI_POWER = MR.B("크리티컬");

	public string NM_ATT_SPEED = MR.B("공격속도");

	public string NM_HITRATE_POWER = MR.B("적중률");

	public string NM_DODGE_POWER = MR.B("회피율");

	public string NM_P_PENETRATION = MR.B("물리관통");

	public string NM_M_PENETRATION = MR.B("마법관통");

	public string NM_DAMAGE_REDUCE_POWER = MR.B("피해감소");

	public string NM_SKILL_ATTACK_SPEED = MR.B("스킬속도");

	public string NM_REGISTCC = MR.B("군중제어저항");

	public string NM_REGISTDISEASE = MR.B("상태이상저항");

	public int HERO_IDX;

	public int HERO_ITEM_IDX;

	public int MAX_LEVEL;

	/// <summary>
	/// SPRITE_NAME returns this same padded value.
	/// </summary>
	public string B
	{
		get
		{
			return this.ToFourDigits(this.ICON);
		}
	}

	public string SPRITE_NAME
	{
		get
		{
			return this.B;
		}
	}

	/// <summary>
	/// Left-pads with zeros and keeps the last four characters: "7" gives "0007" and "123" gives
	/// "0123". Longer values lose leading characters, so "12345" gives "2345".
	/// </summary>
	private string ToFourDigits(string value)
	{
		string padded = "0000" + value;
		return padded.Substring(padded.Length - 4);
	}

	// 아이템 설명 (표의 DESCRIPTION)
	public string DESCRIPTION = string.Empty;
}
