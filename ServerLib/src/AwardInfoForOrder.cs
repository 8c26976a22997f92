/*
 * Holds an award's completed and claimed levels. They are loaded from the viewer's cached awards
 * info on construction or by updateAwardInfo, or set directly by the two setters.
 */
using UnityEngine;

public class AwardInfoForOrder
{
    public AwardId award_id;

    public byte award_level_done;
    public byte award_level_got;

    public AwardInfoForOrder( AwardId award_id )
    {
        this.award_id = award_id;

        updateAwardInfo();
    }
    
    public void updateAwardInfo()
    {
        var awards_info = GlobalCache.p_viewer.awards_info;
        
        award_level_done = awards_info.awardLevelDone( award_id );
        award_level_got = awards_info.awardLevelGot( award_id );
    }

    public void updateAwardInfoLevelDone( byte award_level_done )
    {
        this.award_level_done = award_level_done;
    }
    public void updateAwardInfoLevelGot( byte award_level_got )
    {
        this.award_level_got = award_level_got;
    }

    /// <summary>
    /// True when a level has been completed beyond the last one claimed; for example, done 5 and
    /// got 3 gives true.
    /// </summary>
    public bool isAwardDone{ get{ return award_level_done > award_level_got; } }
    
    public bool isAwardFinished{ get{ return award_level_got >= 16; } }

    public byte smallestDoneLevelButNotGot()
    {
        return ( byte )( award_level_got + 1 );
    }
}
