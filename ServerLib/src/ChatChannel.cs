/*
 * Represents a chat channel by its numeric id; a channel built from a language code gets an id
 * with the high bit set, and that bit is what marks a channel as global. readAllMessages replaces
 * the message list as a whole, and sending goes to ChatModel with this channel's id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChatChannel : IChatChannel
{
	private const uint GLOBAL_CHANNEL_ID_FLAG = 0x80000000;
	public readonly List<ChatMessage> channel_messages = new List<ChatMessage>();
	public uint channelId { get; private set; }

	IEnumerable<ChatMessage> IChatChannel.channelMessages {
		get { return channel_messages; }
	}

	public ChatChannel(uint channel_id)
	{
		channelId = channel_id;
	}

	public ChatChannel(LanguageCode language_code)
	{
		channelId = langCodeToChannelId(language_code);
	}

	public string channelName {
		get { return "Global"; }
	}

	public bool hasNewMessages {
		get { return false; }
	}

	public bool isGlobal {
		get { return isGlobalChannelId(channelId); }
	}

	public bool isPrivate {
		get { return false; }
	}

	/// <summary>
	/// Only the low byte of the language code is kept before the top bit is set; for example, code
	/// 5 gives 0x80000005.
	/// </summary>
	public static uint langCodeToChannelId(LanguageCode language_code)
	{
		return (byte)language_code | GLOBAL_CHANNEL_ID_FLAG;
	}

	private static bool isGlobalChannelId(uint channel_id)
	{
		return (channel_id & GLOBAL_CHANNEL_ID_FLAG) != 0;
	}

	/// <summary>
	/// Clears first, then reads a 16-bit count and that many messages, so a count of 0 or less
	/// leaves the channel empty.
	/// </summary>
	public void readAllMessages(MyBinaryReader bytes)
	{
		channel_messages.Clear();
		short count = bytes.ReadInt16();
		for(short i=0; i<count; ++i) {
			var chat_message = new ChatMessage(ChatMessage.MessageType.NORMAL);
			chat_message.fromBytes(bytes);
			channel_messages.Add(chat_message);
		}
	}

	public void sendMessage(ChatMessage chat_message_to_send)
	{
		ChatModel.sendMessageToChannel(channelId, chat_message_to_send);
	}
}
