/// <summary>
/// The data the client has received from the server.
/// </summary>
public static class GlobalCache
{
    public static BigUid viewer_id;
    public static HumanPerson p_viewer = new HumanPerson();
}
