/// <summary>
/// Holds the current server ID; it starts as production and the field stays writable.
/// </summary>
public static class ViewerConsts
{
    public static ServerConst.ServerID cur_server_id = ServerConst.ServerID.SERVER_TYPE_PRODUCTION;
}
