/*
 * Static UI events that screens subscribe to with += and raise by invoking. Each starts as an
 * empty delegate, so raising one with no subscribers does nothing instead of throwing a null
 * reference.
 */
using System;

/// <summary>
/// Events of the UI's own state, raised on the main thread.
/// </summary>
public static class UIEventManager
{
    /// <summary>
    /// Assigning one of these with = instead of += would drop every subscriber already attached.
    /// </summary>
    public static Action<DlgBase> dlgClose = delegate { };
    public static Action<bool> muteAudio = delegate { };
    public static Action workshopSelectStone = delegate { };

    public static Action buySkillPoints = delegate { };
    public static Action heroInfoCollectRunes = delegate { };
    public static Action heroInfoSetUnitRunes = delegate { };
    public static Action heroInfoSetUnitSkills = delegate { };
    public static Action heroInfoShowSkillLevelUp = delegate { };
    public static Action<bool> heroInfoShowSkills = delegate { };
    public static Action<StatsType> heroInfoUpStatBySoul = delegate { };

    public static Action crusadeBrigadeChanged = delegate { };
}
