/// <summary>
/// Two ushort command codes: ping at 995 and GUI enabling at 997.
/// </summary>
public enum CommandForAll : ushort {
    PING_COMMAND = 995,
    ENABLE_GUI = 997,
}
