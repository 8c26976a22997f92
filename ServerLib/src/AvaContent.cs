using UnityEngine;

/// <summary>
/// The hero's avatar on the hero screen: name, level and colour stars.
/// </summary>
public class AvaContent : MonoBehaviour
{
    public tk2dTextMesh tk_name;
    public tk2dTextMesh tk_level;
    public tk2dTextMesh tk_stars;

    public void init(UnitHero unit)
    {
        tk_name.text = HeroStrings.getHeroInfo(unit.barrackItemId).name;
        tk_level.text = string.Format(CharEditS.HERO_LEVEL, unit.getLevel);
        tuneStarsInfo(unit.colorLevel);
    }

    public Vector3 getStarsInfoPos(byte star_idx)
    {
        return tk_stars.transform.position;
    }

    public void tuneStarsInfo(byte color_level)
    {
        tk_stars.text = string.Format(CharEditS.COLOR_LEVEL, color_level);
    }
}
