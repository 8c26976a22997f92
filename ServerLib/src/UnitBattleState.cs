/// <summary>
/// Holds a unit's health, mana and hit flags. readMaxHealthMana reads the maxima separately, and
/// they stay across later fromBytes calls. The lowest three bits of victim_flags mark a miss, an
/// immune hit and poison.
/// </summary>
public class UnitBattleState
{
		public	  int		max_health;
		public	  int		max_mana;
		public	  int		cur_health;
		public	  int		cur_mana;
		public    byte		victim_flags;
		public    byte		immune_multiplier;
		public    byte		poison_value;

		private   const byte	VFLAG_MISS   = 0x01;
		private   const byte	VFLAG_IMMUNE = 0x02;
		private   const byte	VFLAG_POISON = 0x04;



		public UnitBattleState()
		{
		}

		/// <summary>
		/// The maxima are not read here; the log shows whatever was read last.
		/// </summary>
		public void fromBytes( MyBinaryReader bytes )
		{
			cur_health = bytes.ReadInt32();
			cur_mana   = bytes.ReadInt32();
			victim_flags = bytes.ReadByte();
			immune_multiplier = bytes.ReadByte();
			poison_value = bytes.ReadByte();
			Dbg.logFormat( "     health {0} / {1}", cur_health, max_health );
		}

		public void readMaxHealthMana( MyBinaryReader bytes )
		{
			max_health = bytes.ReadInt32();
			max_mana   = bytes.ReadInt32();
			Dbg.logFormat( "UnitBattleState.readMaxHealthMana()   max_health {0}   max_mana {1}", max_health, max_mana );
		}



		public bool		isAlive { get { return cur_health > 0; } }
		/// <summary>
		/// For example, flags 0x05 give a miss and poison but no immune hit.
		/// </summary>
		public bool		wasMiss { get { return 0 != (victim_flags & VFLAG_MISS); } }
		public bool		wasImmuneHit { get { return 0 != (victim_flags & VFLAG_IMMUNE); } }
		public bool		wasPoison { get { return 0 != (victim_flags & VFLAG_POISON); } }
}
