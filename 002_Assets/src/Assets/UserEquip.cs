/*
 * Lets a UserItem and a UserAccessory be listed, sorted and sold together. Each constructor fills
 * one reference, and every property reads user_item when it is set and otherwise reads user_acc.
 * The BMB constructor builds a placeholder accessory at level 1 with no experience from a
 * definition. Because the comparers use the shared RANK, LEVEL, IDX and SEQ values, items and
 * accessories interleave in one sorted list.
 */
using UnityEngine;
using A;

public class UserEquip : BLB
{
    public UserItem user_item;
    public UserAccessory user_acc;

    public int SELL_COST
    {
        get
        {
            if (user_item != null)
            {
                return user_item.SELL_COST;
            }
            return user_acc.SELL_COST;
        }
    }

    /// <summary>
    /// The ITEM_ or ACC_ prefix keeps an item and an accessory with the same sequence apart, as in
    /// ITEM_42 and ACC_42.
    /// </summary>
    public string KEY
    {
        get
        {
            if (user_item != null)
            {
                return "ITEM_" + user_item.USER_ITEM_SEQ;
            }
            return "ACC_" + user_acc.USER_ACCESSORY_SEQ;
        }
    }

    public int JOB_TYPE
    {
        get
        {
            if (user_item != null)
            {
                return user_item.JOB_TYPE;
            }

            // Accessories have no job type of their own and report the fixed value 10.
            return 10;
        }
    }

    public int EXP
    {
        get
        {
            if (user_item != null)
            {
                return user_item.EXP;
            }
            return user_acc.EXP;
        }
    }

    public float EXP_PERC
    {
        get
        {
            if (user_item != null)
            {
                return user_item.ITEM_EXP_PERC;
            }
            return user_acc.ACC_EXP_PERC;
        }
    }

    /// <summary>
    /// Indexes outside 0 to 3 return 0, so every pair compares equal.
    /// </summary>
    public int CompareTo(UserEquip second, int order_idx)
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
    /// An accessory's grade stands in for an item's rank.
    /// </summary>
    public int RANK { get { if (user_item != null) { return user_item.RANK; } return user_acc.GRADE; } }
    public int LEVEL { get { if (user_item != null) { return user_item.LEVEL; } return user_acc.LEVEL; } }
    public int MAX_LEVEL
    {
        get
        {

            if (user_item != null)
            {
                return user_item.ITEM.MAX_LEVEL;
            }

            return user_acc.ACCESSORY.MAX_LEVEL;
        }
    }

    public int IDX { get { if (user_item != null) { return user_item.ITEM_IDX; } return user_acc.ACCESSORY_IDX; } }
    public long SEQ { get { if (user_item != null) { return user_item.USER_ITEM_SEQ; } return user_acc.USER_ACCESSORY_SEQ; } }
    public bool EQUIPED { get { if (user_item != null) { return user_item.EQUIPED; } return user_acc.EQUIPED; } }

    /// <summary>
    /// Rank and level run descending, then IDX ascending, then SEQ descending. Unlike
    /// UserAccessory, a lower index wins here: at equal rank and level, index 5 comes before index
    /// 9.
    /// </summary>
    public int CompareTo(UserEquip second)
    {
        int compResult;
        compResult = RANK.CompareTo(second.RANK);
        
        if ( compResult != 0 )
        {
            return -compResult;
        }

        compResult = LEVEL.CompareTo(second.LEVEL);
        if ( compResult != 0 )
        {
            return -compResult;
        }

        compResult = IDX.CompareTo(second.IDX);
        if ( compResult != 0 )
        {
            return compResult;
        }

        compResult = SEQ.CompareTo(second.SEQ);
        return -compResult;
    }

    /// <summary>
    /// Rank ascending; level descending, IDX ascending and SEQ descending break ties.
    /// </summary>
    public int CompareTo1(UserEquip second)
    {
        int compResult;
        compResult = RANK.CompareTo(second.RANK);
        
        if ( compResult != 0 )
        {
            return compResult;
        }

        compResult = LEVEL.CompareTo(second.LEVEL);
        if ( compResult != 0 )
        {
            return -compResult;
        }

        compResult = IDX.CompareTo(second.IDX);
        if ( compResult != 0 )
        {
            return compResult;
        }

        compResult = SEQ.CompareTo(second.SEQ);
        return -compResult;
    }

    /// <summary>
    /// Level descending comes before rank descending; IDX and SEQ break ties as in CompareTo.
    /// </summary>
    public int CompareTo2(UserEquip second)
    {
        int compResult = LEVEL.CompareTo(second.LEVEL);
        if ( compResult != 0 )
        {
            return -compResult;
        }
        
        compResult = RANK.CompareTo( second.RANK );
        
        if ( compResult != 0 )
        {
            return -compResult;
        }

        compResult = IDX.CompareTo(second.IDX);
        if ( compResult != 0 )
        {
            return compResult;
        }

        compResult = SEQ.CompareTo(second.SEQ);
        return -compResult;
    }

    /// <summary>
    /// Level ascending first, then rank descending, IDX ascending and SEQ descending.
    /// </summary>
    public int CompareTo3(UserEquip second)
    {
        int compResult = LEVEL.CompareTo(second.LEVEL);
        if ( compResult != 0 )
        {
            return compResult;
        }
        
        compResult = RANK.CompareTo( second.RANK );
        
        if ( compResult != 0 )
        {
            return -compResult;
        }

        compResult = IDX.CompareTo(second.IDX);
        if ( compResult != 0 )
        {
            return compResult;
        }

        compResult = SEQ.CompareTo(second.SEQ);
        return -compResult;
    }

    public UserEquip(UserItem user_Item)
    {
        this.user_item = user_Item;
    }

    public UserEquip(UserAccessory user_acc)
    {
        this.user_acc = user_acc;
    }

    /// <summary>
    /// USER_ACCESSORY_SEQ and OWNER_UNIT_SEQ stay 0, so the placeholder's KEY is ACC_0 and EQUIPED
    /// is false.
    /// </summary>
    public UserEquip(BMB acc)
    {
        this.user_acc = new UserAccessory();
        this.user_acc.ACCESSORY_IDX = acc.ACCESSORY_IDX;
        this.user_acc.LEVEL = 1;
        this.user_acc.EXP = 0;
    }
}
