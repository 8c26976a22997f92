using UnityEngine;

/// <summary>
/// A slot of a team in the prepare dialog: the viewer's hero with its energy, or the mission's enemy.
/// </summary>
public class AvaContentPrepareBattle : AvaContentBase
{
    UnitHero unit;

    public void initUnitHero(UnitHero unit)
    {
        this.unit = unit;
        setName(string.Format(DialogsS.AVA_PREPARE_HERO, unit.barrack_item_id, unit.getLevel));
        tuneEnergyInfo();
    }

    public void initMissionUnit(MissionUnit unit)
    {
        this.unit = null;
        setName(string.Format(DialogsS.AVA_PREPARE_HERO, unit.barrack_item_id, unit.level));
    }

    public void tuneEnergyInfo()
    {
        tk2dTextMesh tm_energy = transform.Find("TextEnergy").GetComponent<tk2dTextMesh>();
        tm_energy.gameObject.SetActive(unit != null);
        if (unit != null)
            tm_energy.text = string.Format(DialogsS.AVA_PREPARE_ENERGY, unit.energy);
    }

    public new void setNotActive()
    {
        unit = null;
        base.setNotActive();
        transform.Find("TextEnergy").gameObject.SetActive(false);
    }

    /// <summary>
    /// The second team looks the other way.
    /// </summary>
    public void rotateFromTeamIdx(TeamIdx team_idx)
    {
        transform.localScale = new Vector3(team_idx == TeamIdx.TEAM_IDX_SECOND ? -1f : 1f, 1f, 1f);
    }
}
