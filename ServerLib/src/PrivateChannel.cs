/*
 * A view of the one-to-one conversation with one person. It owns no messages; it filters the
 * global chat person's received and sent private lists by that person's id, and its channel id is
 * always 0. Sending sets the target and the PRIVATE_SENT type before handing the message to
 * ChatModel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PrivateChannel : IChatChannel
{
	public IEnumerable<ChatMessage> channelMessages {
		get {
			ChatPerson cp = GlobalCache.chat_person;
			if(cp == null)
				yield break;

			// Gives all received messages first, then all sent ones, not merged by time. The list
			// is filtered again on each enumeration and is empty when no chat person exists.
			foreach(var chat_message in cp.received_private_messages.Where(x => x.targetPersonInfo.personId == target_person_info.personId).
				Concat(cp.sent_private_messages.Where(x => x.targetPersonInfo.personId == target_person_info.personId)))
			{
				yield return chat_message;
			} 
		}
	}

	public ChatPersonInfo targetPersonInfo { get { return target_person_info; } }
	public uint channelId { get { return 0; } }
	public string channelName { get { return target_person_info.nickName; } }
	public bool hasNewMessages { get { return false; } }
	public bool isGlobal { get { return false; } }
	public bool isPrivate { get { return true; } }

	private readonly ChatPersonInfo target_person_info;

	public PrivateChannel(ChatPersonInfo target_person_info)
	{
		this.target_person_info = target_person_info;
	}

	public void sendMessage(ChatMessage chat_message_to_send)
	{
		chat_message_to_send.targetPersonInfo = target_person_info;
		chat_message_to_send.messageType = ChatMessage.MessageType.PRIVATE_SENT;
		ChatModel.sendMessageToPerson(chat_message_to_send);
	}
}
