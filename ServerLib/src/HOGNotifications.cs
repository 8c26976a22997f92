public static class HOGNotifications
{
    /// <summary>
    /// In the order of the settings slider's steps.
    /// </summary>
    public enum NotificationsMode
    {
        OFF = 0,
        ONE_TIME,
        ALL,
    }
}
