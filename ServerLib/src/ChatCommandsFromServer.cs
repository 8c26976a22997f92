/// <summary>
/// Codes received from the chat server; they overlap the client codes, so direction decides
/// meaning.
/// </summary>
public enum ChatCommandsFromServer : ushort
{
	// server says about all last messages
	CHAT_SERVER_ALL_LAST_MESSAGES = 1,

	// message from some channel
	CHAT_SERVER_MESSAGE_FROM_CHANNEL = 2,
	// message from some person
	CHAT_SERVER_MESSAGE_FROM_PERSON = 3,

	// channel joined
	CHAT_SERVER_CHANNEL_JOINED = 4,

	// channel left
	CHAT_SERVER_CHANNEL_LEFT = 5,
}
