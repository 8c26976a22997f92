using System;

/// <summary>
/// Events of the connections: a connection broke.
/// </summary>
public static class ClientEventManagerConnect
{
    public static Action breakConnection;
}
