/*
 * Holds a unit's basic record: user id, barrack item id, brigade position and owner. It is filled
 * either by reading from a binary stream or by init from a given barrack item. Both paths set
 * barrack_item, which the derived properties forward to, so those properties need it to be
 * non-null.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicUnitData
{
    public int unit_user_id;
    public BarrackItemId barrack_item_id;
    public UnitPos pos;
    public BigUid owner_uid;

    public BasicUnitData(){}

    public BarrackItem barrack_item { get; private set; }

    public void fromBytes( MyBinaryReader bytes )
    {
        // The read order and widths must match the serialized layout: int32, uint16, signed byte,
        // then BigUid.
        unit_user_id = bytes.ReadInt32();
        barrack_item_id = ( BarrackItemId )bytes.ReadUInt16();
        pos = ( UnitPos )bytes.ReadSByte();
        owner_uid = bytes.ReadBigUid();

        barrack_item = GlobalCache.getBarrackItem(barrack_item_id);

        if( barrack_item == null )
        {
            Dbg.logErr( "BasicUnitData.fromBytes( barrack_item_id {0} )  barrack_item == null", barrack_item_id );
        }
    }

    public void init( BarrackItem bi )
    {
        barrack_item = bi;

        if( barrack_item == null )
        {
            Dbg.logErr( "BasicUnitData.init()  barrack_item == null", barrack_item_id );
        }

        // barrack_item_id is not set here, so barrackItemId reads the id from barrack_item
        // instead.
        unit_user_id = -1;
    }

    public BarrackItemId barrackItemId{ get{ return barrack_item.barrack_item_id; } }

    /// <summary>
    /// Any negative position counts as outside the brigade.
    /// </summary>
    public bool inBrigade{ get{ return ( sbyte )pos >= 0; } }
    public UnitPos posInBrigade{ get{ return pos; } set{ pos = value; } }


    public bool canBeBoughtInBarrack{ get{ return barrack_item.canBeBoughtInBarrack; } }

    public bool isHealer{ get{ return barrack_item.isHealer; } }
    public bool isMelee{ get{ return barrack_item.isMelee; } }

    public bool isMultiple{ get{ return barrack_item.isMultiple; } }

    public AttackType attackType{ get{ return barrack_item.attackType; } }

    public List< AttackType > unitImmunities{ get{ return barrack_item.unitImmunities; } }
    
    public int goldCost{ get{ return barrack_item.gold_cost; } }

    public NeededRunesForLevel neededRunesForLevel( byte level )
    {
        return barrack_item.neededRunesForLevel( level );
    }
}
