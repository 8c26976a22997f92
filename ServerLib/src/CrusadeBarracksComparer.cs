using System.Collections.Generic;

/// <summary>
/// Orders the crusade's reserve: living heroes before dead ones, the order otherwise kept.
/// </summary>
public class CrusadeBarracksComparer : IComparer<UnitHero>
{
    public static readonly CrusadeBarracksComparer Instance = new CrusadeBarracksComparer();

    public int Compare(UnitHero x, UnitHero y)
    {
        return CrusadeModel.isUnitStateAlive(y).CompareTo(CrusadeModel.isUnitStateAlive(x));
    }
}
