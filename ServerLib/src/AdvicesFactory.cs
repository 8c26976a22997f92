/// <summary>
/// Advice after a lost battle, from the viewer's level, brigade and money.
/// </summary>
public static class AdvicesFactory
{
    static int advice_idx;

    static string[] advices { get { return new[] { DialogsS.ADVICE_DEFEAT_MAKE_HEROES_STRONG, DialogsS.ADVICE_DEFEAT_FULL_BRIGADE, DialogsS.ADVICE_DEFEAT_SPEND_MONEY }; } }

    /// <summary>
    /// A brigade of fewer than five heroes is to be filled first; money left is to be spent on heroes.
    /// </summary>
    public static string defeatAdvice(short level, int brigade_units_count, long gold, long crystals)
    {
        advice_idx = brigade_units_count < 5 ? 1 : gold > 0 || crystals > 0 ? 2 : 0;
        return advices[advice_idx];
    }

    public static string getNextDefeatAdvice() { advice_idx = (advice_idx + 1) % advices.Length; return advices[advice_idx]; }
    public static string getPrevDefeatAdvice() { advice_idx = (advice_idx + advices.Length - 1) % advices.Length; return advices[advice_idx]; }
}
