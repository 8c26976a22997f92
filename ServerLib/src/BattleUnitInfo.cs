/// <summary>
/// Reads the unit's index in the units order, its battle person index and its team from three bytes
/// in a row; a team above 2 is only logged and is still kept.
/// </summary>
public class BattleUnitInfo
{
		public   byte		unit_idx;
		public   byte		battle_person_idx;
		public   TeamIdx	team_idx;



		public BattleUnitInfo()
		{
		}

		public void fromBytes( MyBinaryReader bytes )
		{
			unit_idx = bytes.ReadByte();
			battle_person_idx = bytes.ReadByte();
			team_idx = (TeamIdx) bytes.ReadByte();
			if( (byte)team_idx > 2 )
				Dbg.logErr( "BattleUnitInfo.fromBytes()  incorrect team_idx {0}", team_idx );
		}
}
