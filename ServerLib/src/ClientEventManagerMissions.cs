using System;

/// <summary>
/// Events of the viewer's task missions.
/// </summary>
public static class ClientEventManagerMissions
{
    public static Action<MissionId> onTaskMissionOpened;
    public static Action<MissionId> onTaskMissionAwardGot;
}
