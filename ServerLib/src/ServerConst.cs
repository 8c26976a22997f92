public static class ServerConst
{
    /// <summary>
    /// The connections a client keeps; the value is the socket's qsock_id.
    /// </summary>
    public enum ServerKind : byte
    {
        MAIN = 0,
        BATTLE = 1,
        CHAT = 2,
    }

    public enum ServerID
    {
        SERVER_TYPE_PRODUCTION = 0,
        SERVER_TYPE_TEST = 1,
    }
}
