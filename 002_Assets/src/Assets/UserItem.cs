/*
 * Wraps one item a user owns. The public fields hold per-user values, and setting ITEM_IDX looks
 * up the item definition and keeps it. Every definition-backed property reads that cached Item and
 * falls back to 0, "NONE" or an empty string when it is missing. Four comparers give the list
 * orderings, and EQUIPED, ITEM_EXP_PERC, SELL_COST and the base attributes are derived from owner,
 * rank and level.
 */
using System;
using UnityEngine;
using A;

[LitJson2.DontSerializeReadonlyFieldsInClass()]
public class UserItem : BLB
{
    /// <summary>
    /// Indexes 0 to 3 pick a comparer; any other index returns 0, so every pair compares equal.
    /// </summary>
    public int CompareTo(UserItem second, int order_idx)
    {
        if (order_idx == 0)
        {
            return this.CompareTo(second);
        }
        if (order_idx == 1)
        {
            return this.CompareTo1(second);
        }
        if (order_idx == 2)
        {
            return this.CompareTo2(second);
        }
        if (order_idx == 3)
        {
            return this.CompareTo3(second);
        }
        return 0;
    }

    /// <summary>
    /// Rank descending, level descending, ITEM_IDX ascending, USER_ITEM_SEQ descending. A rank 5
    /// item sorts before a rank 4 one, and at equal rank and level, item index 3 comes before 7.
    /// </summary>
    public int CompareTo(UserItem second)
    {
        int compResult;
        compResult = RANK.CompareTo( second.RANK );
        if ( compResult != 0 )
        {
            return -compResult;
        }
        
        compResult = LEVEL.CompareTo(second.LEVEL);
        if ( compResult != 0 )
        {
            return -compResult;
        }

        compResult = this.ITEM_IDX.CompareTo(second.ITEM_IDX);
        if ( compResult != 0 )
        {
            return compResult;
        }

        compResult = USER_ITEM_SEQ.CompareTo(second.USER_ITEM_SEQ);
        return -compResult;
    }

    /// <summary>
    /// Rank ascending with the lowest first; the other keys keep their CompareTo directions.
    /// </summary>
    public int CompareTo1(UserItem second)
    {
        int compResult;
        compResult = RANK.CompareTo( second.RANK );
        if ( compResult != 0 )
        {
            return compResult;
        }
        
        compResult = LEVEL.CompareTo(second.LEVEL);
        if ( compResult != 0 )
        {
            return -compResult;
        }

        compResult = this.ITEM_IDX.CompareTo(second.ITEM_IDX);
        if ( compResult != 0 )
        {
            return compResult;
        }

        compResult = USER_ITEM_SEQ.CompareTo(second.USER_ITEM_SEQ);
        return -compResult;
    }

    /// <summary>
    /// Level descending decides first, then rank descending, ITEM_IDX ascending and USER_ITEM_SEQ
    /// descending.
    /// </summary>
    public int CompareTo2(UserItem second)
    {
        int compResult;
        compResult = LEVEL.CompareTo(second.LEVEL);
        if ( compResult != 0 )
        {
            return -compResult;
        }
        
        compResult = RANK.CompareTo( second.RANK );
        if ( compResult != 0 )
        {
            return -compResult;
        }

        compResult = this.ITEM_IDX.CompareTo(second.ITEM_IDX);
        if ( compResult != 0 )
        {
            return compResult;
        }

        compResult = USER_ITEM_SEQ.CompareTo(second.USER_ITEM_SEQ);
        return -compResult;
    }

    /// <summary>
    /// Level ascending first; rank, ITEM_IDX and USER_ITEM_SEQ then follow as in CompareTo2.
    /// </summary>
    public int CompareTo3(UserItem second)
    {
        int compResult;
        compResult = LEVEL.CompareTo(second.LEVEL);
        if ( compResult != 0 )
        {
            return compResult;
        }
        
        compResult = RANK.CompareTo( second.RANK );
        if ( compResult != 0 )
        {
            return -compResult;
        }

        compResult = this.ITEM_IDX.CompareTo(second.ITEM_IDX);
        if ( compResult != 0 )
        {
            return compResult;
        }

        compResult = USER_ITEM_SEQ.CompareTo(second.USER_ITEM_SEQ);
        return -compResult;
    }

    /// <summary>
    /// The definition cached by the ITEM_IDX setter, or null when the index has not been set or the
    /// lookup found nothing.
    /// </summary>
    public Item ITEM { get { return item; } }

    /// <summary>
    /// Rank squared times 50 times level: rank 4 at level 3 gives 16 × 50 × 3 = 2400, and rank 0 or
    /// level 0 gives 0.
    /// </summary>
    public int SELL_COST { get {return RANK*RANK*50*LEVEL;} }
    public string STATUS_AT = string.Empty;
    /// <summary>
    /// DELETED starts as N here, while UserAccessory starts it empty.
    /// </summary>
    public string DELETED = "N";
    public string IS_NEW = "N";
    /// <summary>
    /// ITEM_IDX stays 0 without its setter running, so item remains null until an index is
    /// assigned.
    /// </summary>
    public UserItem()
    {
    }
    /// <summary>
    /// Last sort key in every comparer, and the number in UserEquip's KEY.
    /// </summary>
    public long USER_ITEM_SEQ;
    public long USER_SEQ;
    public int LEVEL;
    public int EXP;
    /// <summary>
    /// Zero or below means no owner; EQUIPED checks this first.
    /// </summary>
    public long OWNER_UNIT_SEQ;
    public int EQUIP_SLOT;
    public int UPGRADE_COST;
    /// <summary>
    /// Written only through ITEM_IDX, so the cached item stays in step with it.
    /// </summary>
    private int item_idx;
    private Item item;
    public int ITEM_IDX
    {
        get
        {
            return this.item_idx;
        }
        set
        {
            this.item_idx = value;
            // This setter is the only place item is assigned, so changing the index swaps every
            // definition-backed property at once.
            this.item = MainDataManager.GetStageManager().ghb( this.item_idx );
        }
    }
    public bool EQUIPED
    {
        get
        {
            // Equipped only when an owner sequence above zero is set and the battle manager
            // returns a unit for it.
            if ( this.OWNER_UNIT_SEQ > 0L )
            {
                if ( MainDataManager.GetBattleManager().glv( this.OWNER_UNIT_SEQ ) != null )
                {
                    return true;
                }
            }
            return false;
        }
    }
    public float ITEM_EXP_PERC
    {
        get
        {
            // The maximum is taken per rank. EXP 50 against 160 gives 312.5 per mille, which is
            // truncated to 312 and returned as 31.2.
            float expMax = MainDataManager.GetStageManager().C( RANK );
            int expPermil = (int)((float)EXP / expMax * 1000f);
            return (float)expPermil / 10f;
        }
    }

    public int TYPE
    {
        get
        {
            // Type, job type, cost, slot and hero item index all read the cached definition and
            // give 0 without one.
            if ( this.item != null )
            {
                return this.item.TYPE;
            }
            return 0;
        }
    }

    public int JOB_TYPE
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.JOB_TYPE;
            }
            return 0;
        }
    }

    public string ICON
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.ICON;
            }
            // A missing definition shows NONE for ICON and NAME, while SPRITE_NAME falls back to
            // an empty string.
            return "NONE";
        }
    }
    public string NAME
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.NAME;
            }
            return "NONE";
        }
    }
    public int RANK
    {
        get
        {
            // Rank 0 from a missing definition puts the item last in CompareTo's order and makes
            // SELL_COST 0.
            if ( this.item != null )
            {
                return this.item.RANK;
            }
            return 0;
        }
    }
    
    public int COST_GOLD
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.COST_GOLD;
            }
            return 0;
        }
    }

    public int STAMINA
    {
        get
        {
            // The four base attributes scale with level: STRENGTH 12 at LEVEL 5 gives 60, and a
            // missing definition gives 0 at any level.
            int value = ( (this.item != null) ? this.item.STAMINA : 0 );
            return value * LEVEL;
        }
    }
    public int STRENGTH
    {
        get
        {
            int value = ( (this.item != null) ? this.item.STRENGTH : 0 );
            return value * LEVEL;
        }
    }
    public int INTELLIGENCE
    {
        get
        {
            int value = ( (this.item != null) ? this.item.INTELLIGENCE : 0 );
            return value * LEVEL;
        }
    }
    public int AGILITY
    {
        get
        {
            int value = ( (this.item != null) ? this.item.AGILITY : 0 );
            return value * LEVEL;
        }
    }
    public int SLOT
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.SLOT;
            }
            return 0;
        }
    }
    public int S_HP
    {
        get
        {
            // Unlike the base attributes, the S_ stats return the definition's value without
            // scaling by LEVEL.
            if ( this.item != null )
            {
                return this.item.S_HP;
            }
            return 0;
        }
    }
    public int S_PATT
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_PATT;
            }
            return 0;
        }
    }
    public int S_MATT
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_MATT;
            }
            return 0;
        }
    }
    public int S_HEAL_POWER
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_HEAL_POWER;
            }
            return 0;
        }
    }
    public int S_PDEF
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_PDEF;
            }
            return 0;
        }
    }
    public int S_MDEF
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_MDEF;
            }
            return 0;
        }
    }
    public int S_CRI_POWER
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_CRI_POWER;
            }
            return 0;
        }
    }
    public int S_ATT_SPEED
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_ATT_SPEED;
            }
            return 0;
        }
    }
    public int S_HITRATE_POWER
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_HITRATE_POWER;
            }
            return 0;
        }
    }
    public int S_DODGE_POWER
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_DODGE_POWER;
            }
            return 0;
        }
    }
    public int S_P_PENETRATION
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_P_PENETRATION;
            }
            return 0;
        }
    }
    public int S_M_PENETRATION
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_M_PENETRATION;
            }
            return 0;
        }
    }
    public int S_DAMAGE_REDUCE_POWER
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_DAMAGE_REDUCE_POWER;
            }
            return 0;
        }
    }
    public int S_SKILL_ATTACK_SPEED
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_SKILL_ATTACK_SPEED;
            }
            return 0;
        }
    }
    public int S_REGISTCC
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_REGISTCC;
            }
            return 0;
        }
    }
    public int S_REGISTDISEASE
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.S_REGISTDISEASE;
            }
            return 0;
        }
    }
    /// <summary>
    /// These stat names do not depend on the item: each returns a static member of TBB, so every
    /// UserItem gives the same text.
    /// </summary>
    public string NM_HP { get { return TBB.cph; } }
    public string NM_PATT { get { return TBB.cpi; } }
    public string NM_MATT { get { return TBB.cpj; } }
    public string NM_HEAL_POWER { get { return TBB.cpk; } }
    public string NM_PDEF { get { return TBB.cpl; } }
    public string NM_MDEF { get { return TBB.cpm; } }
    public string NM_CRI_POWER { get { return TBB.cpn; } }
    public string NM_ATT_SPEED { get { return TBB.cpo; } }
    public string NM_HITRATE_POWER { get { return TBB.cpp; } }
    public string NM_DODGE_POWER { get { return TBB.cpq; } }
    public string NM_P_PENETRATION { get { return TBB.cpr; } }
    public string NM_M_PENETRATION { get { return TBB.cps; } }
    public string NM_DAMAGE_REDUCE_POWER { get { return TBB.cpt; } }
    public string NM_SKILL_ATTACK_SPEED { get { return TBB.cpu; } }
    public string NM_REGISTCC { get { return TBB.cpv; } }
    public string NM_REGISTDISEASE { get { return TBB.cpw; } }
    public int HERO_ITEM_IDX
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.HERO_ITEM_IDX;
            }
            return 0;
        }
    }

    public string SPRITE_NAME
    {
        get
        {
            if ( this.item != null )
            {
                return this.item.B;
            }
            return string.Empty;
        }
    }
}
