/*
 * One chat message: target person, send time, text, type and mentioned persons. The setters for
 * time, raw text, target and type raise onChanges, while fromBytes assigns the fields directly and
 * raises nothing. msgText builds the display text by putting colour tags in front for each mention
 * and for private messages. toBytes writes the target, text and mentions but neither time nor
 * type, so it does not mirror fromBytes.
 */
using System;
using UnityEngine;

public class ChatMessage
{
	/// <summary>
	/// Starts with an empty handler so Invoke can be called with no null check.
	/// </summary>
	public event Action<ChatMessage> onChanges = a => { };

	private ulong send_time;
	private string msg_text = string.Empty;
	private ChatPersonInfo target_person_info = new ChatPersonInfo();
	private MessageType type;
	public readonly MentionedPersons mentioned_persons = new MentionedPersons();

	public enum MessageType
	{
		NORMAL = 0,
		PRIVATE_RECEIVED = 1,
		PRIVATE_SENT = 2,
	}

	public ChatMessage(ChatMessage.MessageType type)
	{
		messageType = type;
	}

	/// <summary>
	/// Builds an outgoing private message stamped with the current time and typed PRIVATE_SENT.
	/// </summary>
	public ChatMessage(ulong person_uid, string nick_name, string msg_text)
	{
		targetPersonInfo = new ChatPersonInfo(person_uid, nick_name);
		this.msg_text = msg_text;
		send_time = MyTime.curTime;
		messageType = ChatMessage.MessageType.PRIVATE_SENT;
	}

	public ulong sendTime {
		get { return send_time; }
		set { send_time = value;
			onChanges.Invoke(this);
		}
	}

	public string msgText {
		get {
			const string blue_my_tag = "^c0f0f", // синий метка сообщения к себе 
						red_not_my_tag = "^cff0f", // красный метка к кому-то из друзей или врагов.
						violet_private_tag = "^cf0ff";// метка приватного сообщения
			var text = msg_text;
			// Each mention goes in front of the text built so far, so the last mentioned person
			// ends up first; mentions A then B give B's tag, then A's, then the text.
			foreach ( ChatPersonInfo chat_person_info in mentioned_persons.chatPersons )
			{
				text = string.Format("{0}{1}^cffff, {2}", chat_person_info.isMe ? blue_my_tag : red_not_my_tag, chat_person_info.nickName, text);
			}

			// A received private message is labelled with the viewer's own nickname, a sent one
			// with the target's.
			if(messageType == MessageType.PRIVATE_RECEIVED)
				text = string.Format("{0}{1}^cffff, {2}", violet_private_tag, GlobalCache.chat_person.chat_person_info.nickName, text); // приватная метка к себе
			if(messageType == MessageType.PRIVATE_SENT)
				text = string.Format("{0}{1}^cffff, {2}", violet_private_tag, targetPersonInfo.nickName, text); // приватная метка от себя
			return text;
		}
	}

	public string rawMsgText
	{
		get {
			return msg_text;
		}
		set	{ msg_text = value;
			onChanges.Invoke(this);
		}
	}

	public ChatPersonInfo targetPersonInfo
	{
		get { return target_person_info;  }
		set { target_person_info = value;
			onChanges.Invoke(this);
		}
	}

	public MessageType messageType
	{
		get { return type; }
		set { type = value;
			onChanges.Invoke(this);
		}
	}

	public void fromBytes( MyBinaryReader bytes )
	{
		targetPersonInfo.fromBytes(bytes);
		send_time = bytes.ReadUInt64();
		msg_text = bytes.ReadString();
		mentioned_persons.fromBytes(bytes);
	}
	public void toBytes(ByteArray bytes)
	{
		targetPersonInfo.toBytes(bytes);
		bytes.writeString(msg_text);
		mentioned_persons.toBytes(bytes);
	}
}
