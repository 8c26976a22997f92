/*
 * Reads game data records from a MyBinaryReader and exposes values derived from them. The records
 * are stat blocks, rune definitions with their crafting requirements, per-difficulty rune-set
 * tables, shop items and skill items. Stat containers implement IStats over one flat StatsType
 * index. The aggregate containers route each StatsType to the sub-block whose range holds it by
 * comparing it against range end values, so the order of the enum's members decides where every
 * stat is stored. Most records read fixed-order fields through fromBytes; stat blocks also accept
 * a compact form through fromBytesCompact. ShopItem.fromBytes looks up its skill item in
 * GlobalCache while it parses, so that lookup must already be able to succeed for the
 * magic-related properties to see the skill.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class CritInfo : IStats {
	public ushort crit_size;
	public ushort crit_possibility;
	
	public CritInfo() {}



	/// <summary>
	/// Compact form: a count byte, then one index byte and one 16-bit value per listed field, with
	/// index 0 for size and 1 for possibility. Fields that are not listed keep their current
	/// values, which are zero on a new object.
	/// </summary>
	public void fromBytesCompact(MyBinaryReader bytes ) {
		byte fields_cnt = bytes.ReadByte();
		
		for( byte fld=0; fld<fields_cnt; ++fld ) {
			byte idx = bytes.ReadByte();

			switch(idx) {
				case 0: crit_size = bytes.ReadUInt16(); break;
				case 1: crit_possibility = bytes.ReadUInt16(); break;
				default: break;
			} // switch
		} // for
	} // fromBytesCompact( MyBinaryReader bytes )


	/// <summary>
	/// Fixed form is always four bytes, size first and then possibility. The compact form also
	/// numbers size as index 0.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes ) {
		crit_size = bytes.ReadUInt16();
		crit_possibility = bytes.ReadUInt16();
	}

	/// <summary>
	/// Only the crit size is scaled; the possibility is copied unchanged. The product is truncated
	/// toward zero, so size 151 times 0.5 is 75.5, which becomes 75.
	/// </summary>
	public static CritInfo operator *( CritInfo crit_info, double dd ) {
		return new CritInfo() {
			crit_size = (ushort) (crit_info.crit_size * dd),
			crit_possibility = crit_info.crit_possibility
		};
	}

	#region IStats implementation
	
	/// <summary>
	/// These bounds mark the StatsType range this block answers for. ItemAllStats.reset uses its
	/// own bounds, which end at the same CRIT_SIZE.
	/// </summary>
	public StatsType firstStat{  get{ return StatsType.CRIT;  }  }
	public StatsType lastStat{  get{ return StatsType.CRIT_SIZE;  }  }
	
	/// <summary>
	/// CRIT maps to crit_possibility and CRIT_SIZE maps to crit_size. Any other type returns 0.
	/// </summary>
	public int getStat( StatsType stat_type ) {
		switch( stat_type ) {
			case StatsType.CRIT: return crit_possibility;
			case StatsType.CRIT_SIZE: return crit_size;
		}
		return 0;
	}

	
	public void setStat( StatsType stat_type, int value ) {
		// The cast keeps only the low 16 bits outside a checked context. For example, 70000 is
		// stored as 4464 and -1 is stored as 65535.
		ushort ui_value = (ushort)value;
		switch( stat_type ) {
			case StatsType.CRIT: crit_possibility = ui_value; break;
			case StatsType.CRIT_SIZE: crit_size = ui_value; break;
		}
	}
	
	#endregion // IStats
}






public class ItemAllStats : IStats {
	/// <summary>
	/// Each block exists from construction, so the fromBytes methods fill it in place. Operator *
	/// instead builds new blocks.
	/// </summary>
	public MainStats main_stats = new MainStats();
	public AdditionalStats additional_stats = new AdditionalStats();
	public Auras auras = new Auras();
	public CritInfo crit_info = new CritInfo();
	
	public ItemAllStats() {}



	/// <summary>
	/// The stream holds four compact sections one after another, each with its own count byte, in
	/// the order main, additional, auras, crit. Changing this order misreads every section after
	/// the change.
	/// </summary>
	public void fromBytesCompact( MyBinaryReader bytes ) {
		main_stats.fromBytesCompact( bytes );
		additional_stats.fromBytesCompact( bytes );
		auras.fromBytesCompact( bytes );
		crit_info.fromBytesCompact( bytes );
	} // fromBytesCompact( MyBinaryReader bytes )

	
	/// <summary>
	/// Reads the four blocks in the same order using their fixed formats.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes ) {
		main_stats.fromBytes( bytes );
		additional_stats.fromBytes( bytes );
		auras.fromBytes( bytes );
		crit_info.fromBytes( bytes );
	} // fromBytes( MyBinaryReader bytes )
	


	/// <summary>
	/// Builds a new object from each block's own * operator and leaves the source unchanged. The
	/// blocks scale differently; for example, crit possibility is not scaled.
	/// </summary>
	public static ItemAllStats operator *( ItemAllStats stats, double dd ) {
		return new ItemAllStats() {
			main_stats = stats.main_stats * dd,
			additional_stats = stats.additional_stats * dd,
			auras = stats.auras * dd,
			crit_info = stats.crit_info * dd
		};
	}

	#region IStats implementation
	
	public StatsType firstStat{  get{ return StatsType.HEALTH;  }  }
	public StatsType lastStat{  get{ return StatsType.CRIT_SIZE;  }  }


	/// <summary>
	/// Routes by testing the end of each block's range in ascending order: MAGIC_ARMOR ends main,
	/// LAST_ADDITIONAL_STAT ends additional, LAST_AURAS_STAT ends auras, and CRIT_SIZE ends crit.
	/// Anything later returns 0. An enum member inserted in the wrong place is sent to the wrong
	/// block.
	/// </summary>
	public int getStat( StatsType stat_type ) {
		if( stat_type <= StatsType.MAGIC_ARMOR )
			return main_stats.getStat( stat_type );

		if( stat_type <= StatsType.LAST_ADDITIONAL_STAT )
			return additional_stats.getStat( stat_type );

		if( stat_type <= StatsType.LAST_AURAS_STAT )
			return auras.getStat( stat_type );

		if( stat_type <= StatsType.CRIT_SIZE )
			return crit_info.getStat( stat_type );

		return 0;
	}


	
	/// <summary>
	/// Uses the same range routing as getStat. Types after CRIT_SIZE are dropped without effect.
	/// </summary>
	public void setStat( StatsType stat_type, int value ) {
		if( stat_type <= StatsType.MAGIC_ARMOR )
			main_stats.setStat( stat_type, value );
		else if( stat_type <= StatsType.LAST_ADDITIONAL_STAT )
			additional_stats.setStat( stat_type, value );
		else if( stat_type <= StatsType.LAST_AURAS_STAT )
			auras.setStat( stat_type, value );
		else if( stat_type <= StatsType.CRIT_SIZE )
			crit_info.setStat( stat_type, value );
	}
	
	#endregion // IStats
	

	/// <summary>
	/// Steps the enum one integer at a time from HEALTH to CRIT_SIZE and writes 0 through setStat,
	/// so every value in that span is routed to some block.
	/// </summary>
	public void reset() {
		for( StatsType stat_type = firstStat; stat_type <= lastStat; ++stat_type )
			setStat( stat_type, 0 );
	} // reset()
} // ItemAllStats






public class MainStats : IStats {
	public int health;
	public int mana;
	public int damage;
	public int armor;
	public int accuracy;
	public int initiative;
	public int magic_armor = 0;

	
	public MainStats() {}



	/// <summary>
	/// Indexes 0x00 to 0x06 follow the field order. Values arrive as unsigned 16-bit numbers
	/// widened to int, so this form only carries 0 to 65535, while fromBytes reads signed 32-bit
	/// values.
	/// </summary>
	public void fromBytesCompact( MyBinaryReader bytes ) {
		byte fields_cnt = bytes.ReadByte();
		
		for( byte fld=0; fld<fields_cnt; ++fld ) {
			byte idx = bytes.ReadByte();
			
			switch(idx) {
				case 0x00: health = bytes.ReadUInt16(); break;
				case 0x01: mana = bytes.ReadUInt16(); break;
				case 0x02: damage = bytes.ReadUInt16(); break;
				case 0x03: armor = bytes.ReadUInt16(); break;
				case 0x04: accuracy = bytes.ReadUInt16(); break;
				case 0x05: initiative = bytes.ReadUInt16(); break;
				case 0x06: magic_armor = bytes.ReadUInt16(); break;
				default:        break;
			} // switch
		} // for
	} // fromBytesCompact( MyBinaryReader bytes )

	
	/// <summary>
	/// Fixed form is 28 bytes: seven signed 32-bit values in field order.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes ) {
		health = bytes.ReadInt32();
		mana = bytes.ReadInt32();
		damage = bytes.ReadInt32();
		armor = bytes.ReadInt32();
		accuracy = bytes.ReadInt32();
		initiative = bytes.ReadInt32();
		magic_armor = bytes.ReadInt32();
	} // fromBytes( MyBinaryReader bytes )

	/// <summary>
	/// Adds field by field into a new object and leaves both operands untouched. In an unchecked
	/// context, int overflow wraps around.
	/// </summary>
	public static MainStats operator +( MainStats ms1, MainStats ms2 ) {
		return new MainStats() {
			health = ms1.health + ms2.health,
			mana = ms1.mana + ms2.mana,
			damage = ms1.damage + ms2.damage,
			armor = ms1.armor + ms2.armor,
			accuracy = ms1.accuracy + ms2.accuracy,
			initiative = ms1.initiative + ms2.initiative,
			magic_armor = ms1.magic_armor + ms2.magic_armor
		};
	}

	/// <summary>
	/// Each field is truncated toward zero after scaling. For example, health 105 times 0.5 becomes
	/// 52, and -3 times 0.5 becomes -1.
	/// </summary>
	public static MainStats operator *( MainStats stats, double dd ) {
		return new MainStats() {
			health = (int) (stats.health * dd),
			mana = (int) (stats.mana * dd),
			damage = (int) (stats.damage * dd),
			armor = (int) (stats.armor * dd),
			accuracy = (int) (stats.accuracy * dd),
			initiative = (int) (stats.initiative * dd),
			magic_armor = (int) (stats.magic_armor * dd)
		};
	}

	/// <summary>
	/// All fields are ints, so this memberwise copy is fully independent of the original.
	/// </summary>
	public MainStats getCopy() { return (MainStats) this.MemberwiseClone(); }
	
	#region IStats implementation
	public StatsType firstStat{  get{ return StatsType.HEALTH;  }  }
	public StatsType lastStat{  get{ return StatsType.MAGIC_ARMOR;  }  }

	/// <summary>
	/// Types outside HEALTH to MAGIC_ARMOR are ignored.
	/// </summary>
	public void setStat( StatsType stat_type, int value ) {
		switch( stat_type ) {
			case StatsType.HEALTH: health = value; break;
			case StatsType.MANA: mana = value; break;
			case StatsType.DAMAGE: damage = value; break;
			case StatsType.ARMOR: armor = value; break;
			case StatsType.ACCURACY: accuracy = value; break;
			case StatsType.INITIATIVE: initiative = value; break;
			case StatsType.MAGIC_ARMOR: magic_armor = value; break;
		}
	} // setStat( StatsType stat_type, int value )
	
	
	
	public int getStat( StatsType stat_type ) {
		switch( stat_type ) {
			case StatsType.HEALTH: return health;
			case StatsType.MANA: return mana;
			case StatsType.DAMAGE: return damage;
			case StatsType.ARMOR: return armor;
			case StatsType.ACCURACY: return accuracy;
			case StatsType.INITIATIVE: return initiative;
			case StatsType.MAGIC_ARMOR: return magic_armor;
		}
		return 0;
	}
	
	#endregion // IStats
}






public class RuneAllStats : IStats
{
	public MainStats main_stats = new MainStats();
	public AdditionalStats additional_stats = new AdditionalStats();
	
	
	public RuneAllStats() {}
	
	/// <summary>
	/// Reads two compact sections in a row, main first, each with its own count byte.
	/// </summary>
	public void fromBytesCompact( MyBinaryReader bytes ) {
		main_stats.fromBytesCompact( bytes );
		additional_stats.fromBytesCompact( bytes );
	} // fromBytesCompact( MyBinaryReader bytes )
	
	
	public void fromBytes( MyBinaryReader bytes ) {
		main_stats.fromBytes( bytes );
		additional_stats.fromBytes( bytes );
	} // fromBytes( MyBinaryReader bytes )


	#region IStats implementation
	public StatsType firstStat{  get{ return StatsType.HEALTH;  }  }
	public StatsType lastStat{  get{ return StatsType.MANA_REGEN;  }  }
	
	
	/// <summary>
	/// Types after MAGIC_ARMOR up to MANA_REGEN go to the additional stats, and later types return
	/// 0. A rune therefore never exposes aura or crit stats through this interface.
	/// </summary>
	public int getStat( StatsType stat_type ) {
		if( stat_type <= StatsType.MAGIC_ARMOR )
			return main_stats.getStat( stat_type );
		
		if( stat_type <= StatsType.MANA_REGEN )
			return additional_stats.getStat( stat_type );
		
		return 0;
	}
	
	
	
	/// <summary>
	/// Uses the same two-range routing as getStat. Types after MANA_REGEN are dropped.
	/// </summary>
	public void setStat( StatsType stat_type, int value ) {
		if( stat_type <= StatsType.MAGIC_ARMOR )
			main_stats.setStat( stat_type, value );
		else if( stat_type <= StatsType.MANA_REGEN )
			additional_stats.setStat( stat_type, value );
	}
	#endregion // IStats
} // RuneAllStats






public class StarStatsDelta
{
	public StarStatsDelta() {}
	public void fromBytes( MyBinaryReader bytes ) {}
}






// класс для пары --- какой свойство изменить --- на сколько его изменить
public class StatValuePair
{
	public StatsType stat;
	public float value; // 100% 110% 125% ...
	
	public StatValuePair( StatsType stat, float value ) { this.stat = stat; this.value = value; }
	/// <summary>
	/// fromBytes overwrites both defaults with a one-byte stat and a four-byte float.
	/// </summary>
	public StatValuePair( MyBinaryReader bytes ) { stat = StatsType.NO_STAT; value = 1.0f; fromBytes( bytes ); }
	public void fromBytes( MyBinaryReader bytes ) {
		// The stat is stored as a single byte, so only StatsType values 0 to 255 can be encoded.
		stat = (StatsType) bytes.ReadByte();
		value = bytes.ReadSingle();
	}
}






public class ComplexRuneItemReq
{
	public RuneItemId req_item_id;
	public byte req_item_count;
	
	public ComplexRuneItemReq() {}
	
	/// <summary>
	/// Three bytes: a 16-bit item id followed by an 8-bit count.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes ) {
		req_item_id = (RuneItemId) bytes.ReadUInt16();
		req_item_count = bytes.ReadByte();
	}
	
	/// <summary>
	/// A slot counts only when its id is above NO_RUNEITEM_ID and its count is positive.
	/// getReqsAsList skips slots that fail this test.
	/// </summary>
	public bool isValid { get{  return (req_item_id > RuneItemId.NO_RUNEITEM_ID) && (req_item_count > 0);  } }
};


	
	
	
	
	
	
public class RuneItem
{
	public RuneItemId rune_item_id;
	public RuneType rune_type;
	public RuneAllStats stats = new RuneAllStats();
	public ushort req_level;
	public int gold_cost;
	public RuneReqs reqs = new RuneReqs();
	
	
	public RuneItem() {}


	/// <summary>
	/// Wire order is id (2 bytes), type (1), level (2), gold (4), then the compact stat sections,
	/// then three 3-byte requirement slots.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes ) {
		rune_item_id = (RuneItemId) bytes.ReadUInt16();
		rune_type = (RuneType) bytes.ReadByte();
		req_level = bytes.ReadUInt16();
		gold_cost = bytes.ReadInt32();
		
		stats.fromBytesCompact( bytes );
		
		reqs.fromBytes( bytes );
	} // fromBytes


	/// <summary>
	/// Only the complex, rare, epic and legendary types are assemblies. Simple runes, parts and
	/// things return false.
	/// </summary>
	public bool isRuneAssembly() {
		switch( rune_type ) {
			case RuneType.RUNE_COMPLEX: case RuneType.RUNE_RARE: case RuneType.RUNE_EPIC: case RuneType.RUNE_LEGENDARY:
				return true;
		}
		return false;
	} // isRuneAssembly


	public bool isRunePart() {
		switch( rune_type ) {
			case RuneType.RUNE_COMPLEX_PART: return true;
		}
		return false;
	} // isRunePart


	public bool isLegendary() {
		if( rune_type == RuneType.RUNE_LEGENDARY )
			return true;

		return false;
	} // isLegendary


	/// <summary>
	/// Falls linearly with star and is not clamped. A simple rune gives 80 minus 15 per star (star
	/// 2 gives 50, star 6 gives -10). A complex part gives 90 minus 10 per star (star 3 gives 60).
	/// Other known types give 0, and an unrecognized type is logged and gives 0.
	/// </summary>
	public int getRuneChance( byte star )
	{
		switch( rune_type ) {
			case RuneType.RUNE_SIMPLE: return 80 - star * 15;
			case RuneType.RUNE_COMPLEX: return 0;
			case RuneType.RUNE_RARE: return 0;
			case RuneType.RUNE_EPIC: return 0;
			case RuneType.RUNE_LEGENDARY: return 0;
			case RuneType.RUNE_COMPLEX_PART: return 90 - star * 10;
			case RuneType.RUNE_THING: return 0;
			default: Dbg.logErr( "RuneItem.getRuneChance()   rune_type is incorrect {0}", rune_type );    return 0;
		}
	} // getRuneChance( byte star )


	/// <summary>
	/// The result depends only on rune_type: 15 for simple runes, 99 for complex parts and 0 for
	/// the other known types. An unrecognized type is logged and gives 0.
	/// </summary>
	public ushort getMaxRunesForStarMission( byte star )
	{
		switch( rune_type ) {
			case RuneType.RUNE_SIMPLE: return 15;
			case RuneType.RUNE_COMPLEX_PART: return 99;
			case RuneType.RUNE_COMPLEX: return 0;
			case RuneType.RUNE_RARE: return 0;
			case RuneType.RUNE_EPIC: return 0;
			case RuneType.RUNE_LEGENDARY: return 0;
			case RuneType.RUNE_THING: return 0;
			default: Dbg.logErr( "RuneItem.getMaxRuneCnt()   rune_type is incorrect {0}", rune_type );    return 0;
		}
	} // getMaxRunesForStarMission( byte star )


	/// <summary>
	/// Returns the same limit of 2 for every rune.
	/// </summary>
	public ushort getMaxRunesForOneTimeMission() { return 2; }
	
} // class Rune








public class RuneReqs
{
	public ComplexRuneItemReq req0 = new ComplexRuneItemReq();
	public ComplexRuneItemReq req1 = new ComplexRuneItemReq();
	public ComplexRuneItemReq req2 = new ComplexRuneItemReq();
	
	
	public RuneReqs() {}
	
	
	/// <summary>
	/// Three slots of three bytes each, nine bytes in all, read in slot order.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes ) {
		req0.fromBytes( bytes );
		req1.fromBytes( bytes );
		req2.fromBytes( bytes );
	} // fromBytes



	/// <summary>
	/// Valid indexes are 0 to 2. Any other index is logged and returns 0.
	/// </summary>
	public int getCount( int idx )
	{
		switch( idx ) {
			case 0: return req0.req_item_count;
			case 1: return req1.req_item_count;
			case 2: return req2.req_item_count;
		}
		Dbg.logErr( "RuneReqs.getCount( idx {0} )  incorrect idx", idx );
		return 0;
	} // getCount( int idx )



	/// <summary>
	/// An index outside 0 to 2 is logged and returns NO_RUNEITEM_ID.
	/// </summary>
	public RuneItemId getID( int idx )
	{
		switch( idx ) {
			case 0: return req0.req_item_id;
			case 1: return req1.req_item_id;
			case 2: return req2.req_item_id;
		}
		Dbg.logErr( "RuneReqs.getID( idx {0} )  incorrect idx", idx );
		return RuneItemId.NO_RUNEITEM_ID;
	} // getID( int idx )


	/// <summary>
	/// Expands each valid slot into count copies of its id, in slot order. For example, req0 {A,2},
	/// an invalid req1 and req2 {B,1} give [A, A, B]. A new list is built on every call.
	/// </summary>
	public List<RuneItemId> getReqsAsList() {
		List<RuneItemId> res = new List<RuneItemId>(); // may allocate

		if (req0.isValid) { for( int cnt=0; cnt< req0.req_item_count; ++cnt ) res.Add( req0.req_item_id ); }
		if (req1.isValid) { for( int cnt=0; cnt< req1.req_item_count; ++cnt ) res.Add( req1.req_item_id ); }
		if (req2.isValid) { for( int cnt=0; cnt< req2.req_item_count; ++cnt ) res.Add( req2.req_item_id );	}
		
		return res;
	} // getReqsAsList
} // class RuneRequirements






// NeededRunesForLevels --- 2 таблица как в Excel
	
	
public class NeededRunesForLevel
{
	public short runes_set_id;		// ID комплекта рун 
	public RuneItemId rune1_id;		// ID нужной руны из комплекта
	public RuneItemId rune2_id;		// ID нужной руны из комплекта
	public RuneItemId rune3_id;		// ID нужной руны из комплекта
	public RuneItemId rune4_id;		// ID нужной руны из комплекта
	public RuneItemId rune5_id;		// ID нужной руны из комплекта
	public RuneItemId rune6_id;		// ID нужной руны из комплекта
	public byte item_type;	// Off/Def
	
	public NeededRunesForLevel() {}
	
	/// <summary>
	/// Fifteen bytes: a signed 16-bit set id, six 16-bit rune ids and one type byte.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes ) {
		runes_set_id = bytes.ReadInt16();
		rune1_id = (RuneItemId) bytes.ReadUInt16();
		rune2_id = (RuneItemId) bytes.ReadUInt16();
		rune3_id = (RuneItemId) bytes.ReadUInt16();
		rune4_id = (RuneItemId) bytes.ReadUInt16();
		rune5_id = (RuneItemId) bytes.ReadUInt16();
		rune6_id = (RuneItemId) bytes.ReadUInt16();
		item_type = bytes.ReadByte();
	} // fromBytes



	// вернуть номер руны по ID
	public byte findRuneIdx( RuneItemId rune_item_id )
	{
		// Checks slots from rune1 onward and returns a zero-based index, so when an id fills two
		// slots the lower index wins. When no slot matches, the miss is logged and 255 is
		// returned.
		if( rune1_id == rune_item_id ) return 0;
		if( rune2_id == rune_item_id ) return 1;
		if( rune3_id == rune_item_id ) return 2;
		if( rune4_id == rune_item_id ) return 3;
		if( rune5_id == rune_item_id ) return 4;
		if( rune6_id == rune_item_id ) return 5;

		Dbg.logErr( "NeededRunesForLevel.findRuneIdx( rune_item_id {0} )   not found", rune_item_id );
		return 255;
	} // findRuneIdx

} 






/* В этой таблице хранятся ID комплектов рун для каждого уровня в миссии. Таблица в Excel за номером 3. */
	
	
	
	
	
	
	
	
	
public class RuneSetsIds
{
	public short runeset_id_for_1_lvl;
	public short runeset_id_for_2_lvl;
	public short runeset_id_for_3_lvl;
	public short runeset_id_for_4_lvl;
	public short runeset_id_for_5_lvl;
	public short runeset_id_for_6_lvl;
	public short runeset_id_for_7_lvl;
	public short runeset_id_for_8_lvl;
	public short runeset_id_for_9_lvl;
	public short runeset_id_for_10_lvl;
	
	public RuneSetsIds() {}
	
	/// <summary>
	/// Twenty bytes: ten signed 16-bit set ids, from level 1 to level 10.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes ) {
		runeset_id_for_1_lvl = bytes.ReadInt16();
		runeset_id_for_2_lvl = bytes.ReadInt16();
		runeset_id_for_3_lvl = bytes.ReadInt16();
		runeset_id_for_4_lvl = bytes.ReadInt16();
		runeset_id_for_5_lvl = bytes.ReadInt16();
		runeset_id_for_6_lvl = bytes.ReadInt16();
		runeset_id_for_7_lvl = bytes.ReadInt16();
		runeset_id_for_8_lvl = bytes.ReadInt16();
		runeset_id_for_9_lvl = bytes.ReadInt16();
		runeset_id_for_10_lvl = bytes.ReadInt16();
	} // fromBytes


	
	
	/* 
	Функция принимает уровень сложности (1..10).
	Возвращает набор рун для заданной сложности.
	 */
	public NeededRunesForLevel neededRunesForLevel( byte level )
	{
		// A level outside 1 to 10 matches no case, so the cache lookup below is made with set id
		// 0.
		short runes_set_id = 0;
		switch (level) {
			case 1: runes_set_id = runeset_id_for_1_lvl; break;
			case 2: runes_set_id = runeset_id_for_2_lvl; break;
			case 3: runes_set_id = runeset_id_for_3_lvl; break;
			case 4: runes_set_id = runeset_id_for_4_lvl; break;
			case 5: runes_set_id = runeset_id_for_5_lvl; break;
			case 6: runes_set_id = runeset_id_for_6_lvl; break;
			case 7: runes_set_id = runeset_id_for_7_lvl; break;
			case 8: runes_set_id = runeset_id_for_8_lvl; break;
			case 9: runes_set_id = runeset_id_for_9_lvl; break;
			case 10: runes_set_id = runeset_id_for_10_lvl; break;
		}
		
		return GlobalCache.getNeededRunesForLevel( runes_set_id );
	} // neededRunesForLevel
} // RuneSetsIds
	
	
	
	
	
	
	
	
	
	
	
	
public class ComplexShopItemReq
{
	public ShopItemId req_shopitem_id;
	public byte req_shopitem_level;
	public byte req_shopitem_count;

	public ComplexShopItemReq() {}
	
	
	/// <summary>
	/// Four bytes: a 16-bit id, then a level byte, then a count byte.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes ) {
		req_shopitem_id = (ShopItemId) bytes.ReadUInt16();
		req_shopitem_level = bytes.ReadByte();
		req_shopitem_count = bytes.ReadByte();
	}
	
	/// <summary>
	/// The required level plays no part in validity; only the id and the count are tested.
	/// </summary>
	public bool isValid { get{  return (req_shopitem_id > ShopItemId.NO_SHOPITEM_ID) && (req_shopitem_count > 0);  } }
}






// описание шмотья
public class ShopItem : System.IComparable< ShopItem >
{
	/// <summary>
	/// These are bit masks tested against item_type by the properties further down.
	/// </summary>
	const byte IT_ONE_TIME_USE = 0x02;
	const byte IT_VIP_2_REQUIRED = 0x08;
	const byte IT_VIP_3_REQUIRED = 0x10;
	
	public ShopItemId shop_item_id;
	public byte item_type;
	public ShopIdx shop_idx;
	public short req_level;	// нужный уровень игрока
	public int crystal_cost;
	public int gold_cost;

	public ItemAllStats all_stats = new ItemAllStats();
	public ShopItemReqs reqs = new ShopItemReqs();
	
	public SkillItemId skill_item_id;
	public CharacterClassId specially_for_class_id;
	
	/// <summary>
	/// Filled by fromBytes from GlobalCache. It stays null when the lookup gives no skill, which
	/// makes isMagicItem false.
	/// </summary>
	SkillItem skill_item;
	/// <summary>
	/// True only when both costs read as zero.
	/// </summary>
	bool is_collecting;
	MoneyTypedPrice typed_price = new MoneyTypedPrice();
	
	
	public ShopItem() {}
	
	
	
	/// <summary>
	/// After the raw fields are read, three derived values are set: the cached skill item, the
	/// collecting flag and the typed price. Each one depends on fields read earlier in this method,
	/// so they must come last.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes )
	{
		shop_item_id = (ShopItemId) bytes.ReadUInt16();
		item_type = bytes.ReadByte();
		shop_idx = (ShopIdx) bytes.ReadByte();
		req_level = bytes.ReadInt16();
		crystal_cost = bytes.ReadInt32();
		gold_cost = bytes.ReadInt32();

		all_stats.fromBytesCompact( bytes );

		skill_item_id = (SkillItemId) bytes.ReadUInt16();
		specially_for_class_id = (CharacterClassId) bytes.ReadByte();

		reqs.fromBytes( bytes );

		skill_item = GlobalCache.getSkillItem( skill_item_id );
		is_collecting = gold_cost == 0 && crystal_cost == 0;
		
		buildTypedPrice();
	} // fromBytes( MyBinaryReader bytes )


	
	//  IComparable implementation
	public int CompareTo( ShopItem ui )
	{
		// Sorts by required level ascending, then by totalCost ascending, and returns 0 only when
		// both are equal. For example, two level-5 items costing 300 and 200 give 1 for the first.
		int tc1 = totalCost;
		int tc2 = ui.totalCost;
		int req_lvl1 = req_level;
		int req_lvl2 = ui.req_level;

		if( req_lvl1 < req_lvl2 ) return -1;
		if( req_lvl1 == req_lvl2 ) {
			if( tc1 < tc2 ) return -1;
			else if( tc1 == tc2 ) return 0;
		}

		return 1;
	} // CompareTo()

	public bool oneTimeUse { get{  return (item_type & IT_ONE_TIME_USE) != 0x00;  }  }
	public bool vip2Required { get{  return (item_type & IT_VIP_2_REQUIRED) != 0x00;  }  }
	public bool vip3Required { get{  return (item_type & IT_VIP_3_REQUIRED) != 0x00;  }  }
	/// <summary>
	/// Any nonzero crit possibility counts as having a crit.
	/// </summary>
	public bool hasCrit{  get{  return all_stats.crit_info.crit_possibility > 0;  }  }
	
	/// <summary>
	/// An item is complex when at least one of its three shop requirement slots is valid.
	/// </summary>
	public bool isComplex{  get{  return reqs.req0.isValid || reqs.req1.isValid || reqs.req2.isValid;  }  }
	
	// проверить невозможность улучшения для избранных вещей
	public bool isImprovable
	{
		get{
			// SI_INVICTUS_ARMOR is never improvable, and a magic item is improvable only when its
			// skill's value_step is nonzero. Every other item is improvable.
			if( shop_item_id == ShopItemId.SI_INVICTUS_ARMOR ) return false;

			if( isMagicItem ) {
				if( skill_item.value_step == 0 ) return false;
				else return true;
			} else
				return true;
		}
	} // isImprovable


	public bool isMagicItem {  get{  return skill_item != null;  }  }
	/// <summary>
	/// For items without a skill, 255 stands in for the duration and magicValue returns -1.
	/// </summary>
	public byte magicDuration {  get{  return skill_item == null ? (byte)255 : skill_item.duration;  }  }
	public float magicValue( short level ) {  return skill_item == null ? -1.0f : skill_item.getValue( level );  }

	
	public byte maxItemLevel
	{
		get{
			// Magic and crit items cap at 41 and all other items cap at 61. Either of the first
			// two conditions alone is enough.
			if( isMagicItem ) return 41;
			if( hasCrit ) return 41;
			return 61;
		}
	} // maxItemLevel
	
	/// <summary>
	/// Each crystal weighs as 10 gold in this total, so gold 100 with 5 crystals gives 150.
	/// </summary>
	public int totalCost {  get {  return gold_cost + 10 * crystal_cost;  }  }
	public bool isCollecting {  get{  return is_collecting;  }  }
	
	public MoneyTypedPrice typedPrice {  get{  return typed_price;  }  }
	

	private void buildTypedPrice() {
		// Gold is chosen whenever gold_cost is positive, even when crystals are also set, and the
		// price then carries only the gold amount. Otherwise the price uses crystals, so a
		// collecting item gives crystals with cost 0.
		MoneyType money_type = gold_cost > 0 ? MoneyType.MONEY_GOLD : MoneyType.MONEY_CRYSTALS;
		int cost = money_type == MoneyType.MONEY_GOLD ? gold_cost : crystal_cost;
		typed_price = new MoneyTypedPrice( money_type, cost ); 				
	}
};






// Структура MoneyTypedPrice для передачи стоимости вместе с типом валюты
public struct MoneyTypedPrice
{
	public MoneyType money_type;
	public int cost;
	
	public MoneyTypedPrice( MoneyType money_type, int cost )
	{
		this.money_type = money_type;
		this.cost = cost;
	} 	
}
	
	





public class ShopItemReqs
{
	public ComplexShopItemReq req0 = new ComplexShopItemReq();
	public ComplexShopItemReq req1 = new ComplexShopItemReq();
	public ComplexShopItemReq req2 = new ComplexShopItemReq();

	/// <summary>
	/// Filled on first use by getReqsAsList.
	/// </summary>
	List< ComplexShopItemReq > reqs = new List< ComplexShopItemReq >();


	public ShopItemReqs() {}


	public void fromBytes( MyBinaryReader bytes ) {
		req0.fromBytes( bytes );
		req1.fromBytes( bytes );
		req2.fromBytes( bytes );
	} // fromBytes



	public int getCount( int idx )
	{
		switch( idx ) {
			case 0: return req0.req_shopitem_count;
			case 1: return req1.req_shopitem_count;
			case 2: return req2.req_shopitem_count;
		}
		Dbg.logErr( "ShopItemReqs.getCount( idx {0} )  incorrect idx", idx );
		return 0;
	} // getCount( int idx )



	public int getLevel( int idx )
	{
		switch( idx ) {
			case 0: return req0.req_shopitem_level;
			case 1: return req1.req_shopitem_level;
			case 2: return req2.req_shopitem_level;
		}
		Dbg.logErr( "ShopItemReqs.getLevel( idx {0} )  incorrect idx", idx );
		return 0;
	} // getLevel( int idx )


	public ShopItemId getID( int idx )
	{
		switch( idx ) {
			case 0: return req0.req_shopitem_id;
			case 1: return req1.req_shopitem_id;
			case 2: return req2.req_shopitem_id;
		}
		Dbg.logErr( "ShopItemReqs.getID( idx {0} )  incorrect idx", idx );
		return ShopItemId.NO_SHOPITEM_ID;
	} // getID( int idx )


	/// <summary>
	/// The first call stores all three slots, valid or not, in slot order; this differs from
	/// RuneReqs, which skips invalid slots. Every later call returns the same list instance, so
	/// caller changes persist. The entries are the req0 to req2 objects themselves, so a later
	/// fromBytes shows through the list.
	/// </summary>
	public List< ComplexShopItemReq > getReqsAsList() {
		if( reqs.Count == 0 ) {
			reqs.Add( req0 ); reqs.Add( req1 ); reqs.Add( req2 );
		}
		return reqs;
	} // getReqsAsList()

} // class ShopItemRequirements







// класс, содержащий описание свойств магически действующих вещей или расходуемых предметов
public class MagicUseParams
{
	const byte FLAG_MULTIPLE = 0x1;
	const byte FLAG_MAY_BE_USED_ON_IMMUNE = 0x02;
	const byte FLAG_ONLY_PHYSIC_DAMAGE = 0x04;
	
	public MAGIC_USING_TYPE using_type;		// используемый тип магии
	public PASSIVE_SUBTYPE passive_subtype;
	public ACTIVE_SUBTYPE active_subtype;
	public byte flags;
	// 1 - флаг множества объектов
	// 2 - флаг можно накладывать на иммунных
	// 4 - флаг только физического урона
	

	public MagicUseParams() {}
	
	
	
	/// <summary>
	/// Four bytes, one for each field in declaration order.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes )
	{
		using_type = (MAGIC_USING_TYPE) bytes.ReadByte();
		passive_subtype = (PASSIVE_SUBTYPE) bytes.ReadByte();
		active_subtype = (ACTIVE_SUBTYPE) bytes.ReadByte();
		flags = bytes.ReadByte();
	}

	public bool isMultiple {  get{  return (flags & FLAG_MULTIPLE) != 0;  }  }
	/// <summary>
	/// Each target check is exact equality, so AST_BOTH makes neither isOnEnemy nor isOnAlly true;
	/// callers test isOnBoth separately.
	/// </summary>
	public bool isOnEnemy {  get{  return active_subtype == ACTIVE_SUBTYPE.AST_ON_ENEMY;  }  }
	public bool isOnAlly {  get{  return active_subtype == ACTIVE_SUBTYPE.AST_ON_ALLY;  }  }
	public bool isOnBoth {  get{  return active_subtype == ACTIVE_SUBTYPE.AST_BOTH;  }  }
	public bool canBeUsedOnImmune {  get{  return (flags & FLAG_MAY_BE_USED_ON_IMMUNE) != 0;  }  }
	public bool makeOnlyPhysicDamage {  get{  return (flags & FLAG_ONLY_PHYSIC_DAMAGE) != 0;  }  }
};





public class SkillItem
{
	public SkillItemId skill_item_id;
	public short initial_value;
	public short initial_chance;
	public byte value_step;
	public byte chance_step;
	public byte duration;
	public byte cooldown;
	public byte initial_cooldown;
	public short mana_to_use;
	
	public MagicUseParams use_params = new MagicUseParams();
	
	public SkillItem() {} // SkillItem
	
	
	
	/// <summary>
	/// Thirteen bytes of skill fields, then four bytes of use parameters, seventeen bytes in total.
	/// </summary>
	public void fromBytes( MyBinaryReader bytes )
	{
		skill_item_id = (SkillItemId) bytes.ReadUInt16();
		initial_value = bytes.ReadInt16();
		initial_chance = bytes.ReadInt16();
		value_step = bytes.ReadByte();
		chance_step = bytes.ReadByte();
		duration = bytes.ReadByte();
		cooldown = bytes.ReadByte();
		initial_cooldown = bytes.ReadByte();
		mana_to_use = bytes.ReadInt16();
		
		use_params.fromBytes( bytes );
	} // fromBytes( MyBinaryReader bytes )
	
	
	
	public MAGIC_USING_TYPE usingType {  get { return use_params.using_type;  }  }
	public bool isMultiple {  get {  return use_params.isMultiple;  }  }
	public bool canBeUsedOnEnemy {  get {  return use_params.isOnEnemy;  }  }
	public bool canBeUsedOnAlly {  get {  return use_params.isOnAlly;  }  }
	public bool canBeUsedBoth {  get {  return use_params.isOnBoth;  }  }
	public bool canBeUsedOnImmune {  get {  return use_params.canBeUsedOnImmune;  }  }
	public bool makeOnlyPhysicDamage {  get {  return use_params.makeOnlyPhysicDamage;  }  }
	
	
	
	// Стоимость улучшения параметров
	public int improveCost( short level )
	{
		// Piecewise by level. Levels 0 to 4 give 25 plus 5 per level (4 gives 45), levels 5 to 9
		// give 10 per level (9 gives 90), levels 10 to 39 give 100 plus 20 per level above 10 (39
		// gives 680), and level 40 and up gives 700 plus 50 per level above 40 (45 gives 950).
		if( level >= 40 )
			return 700 + ( level - 40 ) * 50;
		else if( level >= 10 )
			return 100 + ( level - 10 ) * 20;
		else if( level >= 5 )
			return level * 10;
		
		return 25 + level * 5;
	} // improveCost( short level )



	// стоимость магки, требующейся при использовании магии
	public short manaToUse( short level ) {
		// The coefficient grows by 5 percent for each level above 1, so level 21 doubles the cost.
		// For example, mana 40 at level 11 uses coefficient 1.5 and gives 60; fractional results
		// are truncated.
		double coeff = 1 + ( level - 1 ) / 20.0;
		return (short) (mana_to_use * coeff);
	} // manaToUse()



	// функция, расчитывающая значение у улучшенного заклинания
	public float getValue( short level ) {
		// value_step is read in tenths per level. Shop-item skills and steps up to 24 grow
		// linearly: initial 10 with step 20 at level 6 gives 10 + 5 × 2.0 = 20. Other skills use
		// the level offset raised to 1.15: step 30 at level 6 gives about 10 + 6.37 × 3 ≈ 29.1.
		// Level 1 returns initial_value on both paths.
		float linear_incr = value_step * 0.1f;
		return isShopItemSkill || value_step <= 24 ? initial_value + ( level - 1 ) * linear_incr :
						initial_value + Mathf.Pow( level - 1, 1.15f ) * linear_incr;
	} // getValue( short level )


	private bool isShopItemSkill {
		// The test is strictly greater than 1000, so id 1000 itself counts as an ordinary skill.
		get {  return (int)skill_item_id > 1000;  } // если ID == 2000 и т.п.
	}
}	// SkillItem
