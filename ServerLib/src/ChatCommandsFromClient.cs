/// <summary>
/// Wire codes sent to the chat server; existing numbers must not change.
/// </summary>
public enum ChatCommandsFromClient : ushort
{
	// when we send our name - user handshake
	CHAT_CLIENT_HANDSHAKE = 1,

	// we send message to some channel
	CHAT_CLIENT_MESSAGE_TO_CHANNEL = 2,
	// we send message to some person
	CHAT_CLIENT_MESSAGE_TO_PERSON = 3,

	// join some channel
	CHAT_CLIENT_JOIN_CHANNEL = 4,

	// leave some channel
	CHAT_CLIENT_LEAVE_CHANNEL = 5,

	// nick changed
	CHAT_CLIENT_NICK_CHANGED = 6,
}
