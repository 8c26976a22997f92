/// <summary>
/// A hero's avatar in the crusade: its name and whether it is still alive there.
/// </summary>
public class AvaContentCrusade : AvaContentBase
{
    public void setUnitHero(UnitHero uh)
    {
        setName(string.Format(DialogsS.AVA_CRUSADE_HERO, uh.barrack_item_id, CrusadeModel.isUnitStateAlive(uh) ? string.Empty : DialogsS.AVA_CRUSADE_DEAD));
    }
}
