/*
 * Holds the viewer's chat state: joined channels and the received and sent private messages.
 * Joining and leaving update the local list and notify ServerChat, and switchGlobalChannel keeps
 * at most one global channel by leaving the current one before joining the new.
 * readAllChannelsAllMessages reads one message block per joined channel in list order, so the
 * stream must follow that order. getViewChannels returns the channels plus one PrivateChannel per
 * distinct person found in the private messages.
 */
using System.Collections.Generic;
using System.Linq;

public class ChatPerson
{
	public readonly List<ChatMessage> received_private_messages = new List<ChatMessage> ();
	public readonly List<ChatMessage> sent_private_messages = new List<ChatMessage> ();
	private readonly List< ChatChannel > channels = new List< ChatChannel >();

	public ChatPerson(ulong uid, string nick_name)
	{
		chat_person_info = new ChatPersonInfo(uid, nick_name);
	}

	public ChatPersonInfo chat_person_info { get; private set; }

	/// <summary>
	/// Two sections, each with a 16-bit count, received messages first; the type is set from the
	/// section because fromBytes does not read one.
	/// </summary>
	public void readAllPrivateMessages(MyBinaryReader bytes)
	{
		received_private_messages.Clear();
		sent_private_messages.Clear();
		short count = bytes.ReadInt16();
		for(short i=0; i<count; ++i) {
			var chat_message = new ChatMessage(ChatMessage.MessageType.PRIVATE_RECEIVED);
			chat_message.fromBytes(bytes);
			received_private_messages.Add(chat_message);
		}
		count = bytes.ReadInt16();
		for(short i=0; i<count; ++i) {
			var chat_message = new ChatMessage(ChatMessage.MessageType.PRIVATE_SENT);
			chat_message.fromBytes(bytes);
			sent_private_messages.Add(chat_message);
		}
	}

	public void readAllChannelsAllMessages(MyBinaryReader bytes)
	{
		// No channel count is read here, so the stream must hold exactly one block for each joined
		// channel.
		foreach (ChatChannel chat_channel in channels) {
			chat_channel.readAllMessages(bytes);
		}
	}

	/// <summary>
	/// Writes the person info, the channel count as one byte, then each channel id as 32 bits.
	/// </summary>
	public void toBytes(ByteArray bytes)
	{
		chat_person_info.toBytes(bytes);
		bytes.writeByte((byte)channels.Count);
		foreach (ChatChannel chat_channel in channels) {
			bytes.writeUnsignedInt(chat_channel.channelId);
		}
	}

	/// <summary>
	/// Asking for the current global channel returns it with no server message; otherwise the old
	/// one is left on the server and locally before the new one is joined.
	/// </summary>
	public ChatChannel switchGlobalChannel(LanguageCode lang_code)
	{
		var new_global_channel_id = ChatChannel.langCodeToChannelId(lang_code);
		var cur_global_channel	  = channels.Find(x => x.isGlobal);

		if(cur_global_channel != null) {
			if(cur_global_channel.channelId == new_global_channel_id)
				return cur_global_channel;
			ServerChat.sendLeaveChannel(cur_global_channel.channelId);
			leaveChannel(cur_global_channel);
		}
		return getChannelAndJoin(new_global_channel_id);
	}

	public ChatChannel getChannelAndJoin(uint channel_id)
	{
		// Id 0 gives null and sends nothing.
		if(channel_id == 0)
			return null;

		var chat_channel = getChannel(channel_id);
		if(chat_channel != null)
			return chat_channel;

		// The channel is added locally before the join request goes out, and no reply is waited
		// for.
		chat_channel = new ChatChannel(channel_id);
		channels.Add(chat_channel);
		ServerChat.sendJoinChannel(channel_id);
		return chat_channel;
	}

	public ChatChannel getChannel(uint channel_id)
	{
		return channels.Find(x => x.channelId == channel_id);
	}

	public void leaveChannel(uint chat_channel_id)
	{
		ChatChannel chat_channel = channels.Find(x => x.channelId == chat_channel_id);
		leaveChannel(chat_channel);

	}

	/// <summary>
	/// A null channel is ignored. Removing through either leaveChannel overload sends nothing to
	/// the server.
	/// </summary>
	private void leaveChannel( ChatChannel chat_channel )
	{
		if(chat_channel != null)
			channels.Remove(chat_channel);
	}

	public void privateMessageSent(ChatMessage chat_message)
	{
		sent_private_messages.Add(chat_message);
	}

	public List<IChatChannel> getViewChannels()
	{
		var res = new List<IChatChannel>();
		res.AddRange(channels.ToArray());

		// Targets of received messages come before those of sent ones; grouping by person id and
		// keeping the first gives each person once, with the nickname from the first matching
		// message.
		foreach (var person_info in received_private_messages.Select(x=>x.targetPersonInfo). // взять ченелы
			                                         Concat(sent_private_messages.Select(x=>x.targetPersonInfo)).
		                                             GroupBy(x=>x.personId).Select(x=>x.First ())) // выборка уникальных
		{
			res.Add(new PrivateChannel(person_info));
		}

		return res;
	}

	public void updateNickName()
	{
		chat_person_info.nickName = GlobalCache.viewerName();
	}
}
