/// <summary>
/// The data the client has received from the server.
/// </summary>
public static class GlobalCache
{
    public static BigUid viewer_id;
    public static HumanPerson p_viewer = new HumanPerson();

    // The chat: the viewer as the chat server knows it, made when the main server names the chat server.
    public static ChatPerson chat_person;

    public static string viewerName()
    {
        return p_viewer.name;
    }
}
