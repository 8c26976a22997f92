/*
 * Holds one unit's battle data as read from a binary stream: a fixed block of identity, level,
 * skills, items, stats and power through fromBytes, then repeated state snapshots through
 * readState, and statistics after the battle. Most properties are read-only views over the nested
 * containers (basic data, battle state, effects, team info), so their values change only when
 * those containers are re-read. Both the skills and the items containers hold cooldowns, and every
 * cooldown call goes to both. canBeTarget and canBeMagicTarget combine these views to decide
 * whether another unit may pick this one.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleUnit
{
		private   BattleUnitInfo				unit_info = new BattleUnitInfo();
		public    BasicUnitData					basic_data = new BasicUnitData();
		private   UnitBattleState				state = new UnitBattleState();
		public    short							level;
		public    byte							color_level;
		public    BattleSkillsContainer			skills = new BattleSkillsContainer();
		public	  BattleItemsHolder				items_holder = new BattleItemsHolder();
		public    ItemAllStats					total_stats = new ItemAllStats();
		public    ulong							total_power;
		private   UnitAfterBattleStatistics		after_battle_statistics = new UnitAfterBattleStatistics();
		private   BattleUnitEffectsContainer	effects = new BattleUnitEffectsContainer();

		public readonly List< TaskAwardBase > battle_awards = new List< TaskAwardBase >();



		public BattleUnit()
		{
		}

		/// <summary>
		/// The read order must match the stream exactly: basic data, a 16-bit level, a byte color
		/// level, skills, items, stats, a 64-bit unsigned power, and team info last; moving any
		/// read shifts every field after it.
		/// </summary>
		public void fromBytes( MyBinaryReader bytes )
		{
			basic_data.fromBytes( bytes );
			level = bytes.ReadInt16();
			color_level = bytes.ReadByte();
			skills.fromBytes( bytes );
			items_holder.fromBytes( bytes );
			total_stats.fromBytes( bytes );
			total_power = bytes.ReadUInt64();
			unit_info.fromBytes( bytes );

			Dbg.logFormat( "     BattleUnit.fromBytes()   barrack_item_id {0}   team_idx {1}", basic_data.barrack_item_id, unit_info.team_idx );
		}

		/// <summary>
		/// Maxima are in the stream only when with_max_health_mana is set; otherwise the earlier
		/// maxima stay and still drive the health and mana ratios. After that come state, effects,
		/// then cooldowns.
		/// </summary>
		public void readState( MyBinaryReader bytes, bool with_max_health_mana )
		{
			if( with_max_health_mana )
				state.readMaxHealthMana( bytes );
			state.fromBytes( bytes );
			effects.fromBytes( bytes );

			readCooldowns( bytes );
		}

		/// <summary>
		/// Skill cooldowns are read before item cooldowns, so the stream must carry them in that
		/// order.
		/// </summary>
		private void readCooldowns( MyBinaryReader bytes )
		{
			skills.readCooldowns( bytes );
			items_holder.readCooldowns( bytes );
		}

		public void readAfterBattleStatistics( MyBinaryReader bytes )
		{
			after_battle_statistics.fromBytes( bytes );
		}

		public void resetCooldowns( bool set_initial )
		{
			items_holder.resetCooldowns( set_initial );
			skills.resetCooldowns( set_initial );
		}

		public void decCooldowns()
		{
			items_holder.decCooldowns();
			skills.decCooldowns();
		}

		/// <summary>
		/// The target must be alive and not under time stop, and the acting unit must belong to the
		/// viewer in GlobalCache. A healer may target only its own team and any other unit only the
		/// other team; for example, a healer on team 1 against this unit on team 2 gets false.
		/// </summary>
		public bool canBeTarget( BattleUnit cur_unit )
		{
			if( !isAlive )
				return false;
			if( effects.hasTimeStopEffect )
				return false;
			if( cur_unit.ownerUid != GlobalCache.p_viewer.uid )
				return false;
			bool unit_is_in_one_team = (teamIdx == cur_unit.teamIdx);
			if( cur_unit.isHealer && !unit_is_in_one_team )
				return false;
			if( !cur_unit.isHealer && unit_is_in_one_team )
				return false;
			return true;
		}

		/// <summary>
		/// The skill's noCooldown must be true before anything else is checked. Total immunity
		/// blocks skills that can't be used on immune units, magic protection blocks only enemies,
		/// and a healing skill is refused on an ally that can't gain health. canBeUsedBoth then
		/// accepts either side; otherwise the ally or enemy flag decides by team.
		/// </summary>
		public bool canBeMagicTarget( BattleUnit cur_unit, BattleSkillBase battle_skill )
		{
			if( !battle_skill.noCooldown )
				return false;
			if( !isAlive )
				return false;
			if( hasTotalMagicImmunity && !battle_skill.canBeUsedOnImmune )
				return false;

			bool unit_is_in_one_team = (teamIdx == cur_unit.teamIdx);
			if(effects.hasActiveMagicProtectionBySkill && !unit_is_in_one_team)
				return false;

			if( effects.hasTimeStopEffect )
				return false;
			if( battle_skill.isRestoringHealthOnTarget && noIncHealth && unit_is_in_one_team )
				return false;

			if( battle_skill.canBeUsedBoth )
				return true;
			if( unit_is_in_one_team )
				return battle_skill.canBeUsedOnAlly;
			else
				return battle_skill.canBeUsedOnEnemy;
		}



		public BarrackItemId	barrackItemId { get { return basic_data.barrack_item_id; } }
		public int				unitUserId { get { return basic_data.unit_user_id; } }
		public BigUid			ownerUid { get { return basic_data.owner_uid; } }
		public UnitPos			posInBrigade { get { return basic_data.posInBrigade; } }
		public byte				personIdx { get { return unit_info.battle_person_idx; } }
		public TeamIdx			teamIdx { get { return unit_info.team_idx; } }
		/// <summary>
		/// The enemy team is 3 minus this team, so team 1 maps to 2 and team 2 to 1.
		/// </summary>
		public TeamIdx			enemyTeamIdx { get { return (TeamIdx)(byte)(3-(byte)unit_info.team_idx); } }
		public byte				idxInUnitsOrder { get { return unit_info.unit_idx; } }
		public bool				isAlive { get { return state.cur_health > 0; } }
		public int				curHealth { get { return state.cur_health; } }
		public int				maxHealth { get { return state.max_health; } }
		/// <summary>
		/// Falls back to 0 when the maximum is 0 or less, so there is no division by zero; for
		/// example, 30 of 120 health gives 0.25.
		/// </summary>
		public float			curHealthRatio { get { return state.max_health>0 ? ((float)state.cur_health/state.max_health) : 0f; } }
		public int				curMana { get { return state.cur_mana; } }
		public int				maxMana { get { return state.max_mana; } }
		public float			curManaRatio { get { return state.max_mana>0 ? ((float)state.cur_mana/state.max_mana) : 0f; } }
		public bool				wasMiss { get { return state.wasMiss; } }
		public bool				wasImmuneHit { get { return state.wasImmuneHit; } }
		public bool				wasPoison { get { return state.wasPoison; } }
		public byte				immuneMultiplier { get { return state.immune_multiplier; } }
		public byte				poisonValue { get { return state.poison_value; } }
		public bool				isHealer { get { return basic_data.isHealer; } }
		public bool				isMelee { get { return basic_data.isMelee; } }
		public bool				isMultiple { get { return basic_data.isMultiple; } }
		public bool				inAstral { get { return effects.inAstral; } }
		public byte				poisonTimeRemains { get { return effects.poisonTimeRemains; } }
		public AttackType		attackType { get { return basic_data.attackType; } }
		public List< AttackType > unitImmunities { get { return basic_data.unitImmunities; } }
		/// <summary>
		/// An astral unit can neither deal nor receive physical damage, whatever the effect flags
		/// say.
		/// </summary>
		public bool				canMakePhysicDamage { get { return !inAstral && !noPhysicDamageMake; } }
		public bool				canReceivePhysicDamage { get { return !inAstral && !noPhysicDamageReceive; } }
		/// <summary>
		/// noMagicUse is a count, and magic is allowed only while it is 0 or below.
		/// </summary>
		public bool				canUseMagic { get { return noMagicUse <= 0; } }
		public bool				hasTotalMagicImmunity { get { return effects.totalMagicImmunity; } }
		private bool			noPhysicDamageMake { get { return effects.noPhysicDamageMake; } }
		private bool			noPhysicDamageReceive { get { return effects.noPhysicDamageReceive; } }
		public short			noMagicUse { get { return effects.noMagicUse; } }
		public bool				noIncHealth { get { return effects.noIncHealth; } }
		public ORB_EFFECTS    	getOrb      { get { return effects.getOrb; } }
		public ORB_EFFECTS    	getLastOrb  { get { return effects.getLastOrb; } }
		public byte    			orbDuration { get { return effects.orbDuration; } }
		public List< EffectBase > getAllEffects { get { return effects.getAllEffects(); } }

		public bool				hasMissionAwards { get { return battle_awards.Count > 0; } }

		// What the unit did, for the statistics bars.
		public UnitAfterBattleStatistics afterBattleStatistics { get { return after_battle_statistics; } }
}
