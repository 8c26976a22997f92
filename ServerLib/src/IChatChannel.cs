/*
 * A chat channel exposes its messages, id, name and flags, and accepts messages to send.
 */
using System.Collections.Generic;

public interface IChatChannel
{
	IEnumerable<ChatMessage> channelMessages { get; }

	uint    channelId { get; }
	string  channelName { get; }
	bool    hasNewMessages { get; }
	bool    isGlobal { get; }
	bool    isPrivate { get; }

	void sendMessage(ChatMessage chat_message_to_send);
}
