/*
 * Keeps up to four mentioned people for a message, both as a list and as the byte buffer (bytes,
 * len) inherited from DORDAVIOString. Every change to the list rebuilds that buffer through
 * updateBytes, and justReadedFromBytes rebuilds the list from the buffer after a read, so both
 * forms hold the same people.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MentionedPersons : DORDAVIOString
{
	const int MAX_MENTIONED_PERSONS = 4;
	private readonly List< ChatPersonInfo > chat_persons = new List<ChatPersonInfo>();

	public IEnumerable<ChatPersonInfo> chatPersons { get { return chat_persons;} }

	protected override void justReadedFromBytes ()
	{
		chat_persons.Clear();
		MemoryStream ms = new MemoryStream(bytes);
		MyBinaryReader reader = new MyBinaryReader(ms);
		// Parses entries until the position reaches len, so a len of 0 gives an empty list.
		while(ms.Position != len)
		{
			ChatPersonInfo chat_person_info = new ChatPersonInfo();
			chat_person_info.fromBytes(reader);
			chat_persons.Add(chat_person_info);
		}
	}

	private void updateBytes()
	{
		ByteArray bytes = new ByteArray();
		foreach( ChatPersonInfo chat_person_info in chat_persons)
		{
			chat_person_info.toBytes(bytes);
		}
		this.bytes = bytes.memoryStream().ToArray();
		len = this.bytes.Length;
	}

	public bool addMentionedPerson(ChatPersonInfo chat_person_info)
	{
		if(chat_person_info == null)
			return false;

		// The viewer is never stored, yet the call returns true.
		if(chat_person_info.isMe)
			return true;

		// A duplicate id or a full list gives false and leaves the buffer unchanged.
		if(chat_persons.Find( x => x.personId == chat_person_info.personId) != null)
			return false;

		if(chat_persons.Count >= MAX_MENTIONED_PERSONS)
			return false;

		chat_persons.Add(chat_person_info);

		updateBytes();
		return true;
	}

	public bool removeMentionedPerson(ChatPersonInfo chat_person_info)
	{
		if(chat_person_info == null)
			return false;

		ChatPersonInfo find_chat_person = chat_persons.Find( x => x.personId == chat_person_info.personId);

		if(find_chat_person == null)
			return false;

		chat_persons.Remove(find_chat_person);

		updateBytes();
		return true;
	}

	public void clear()
	{
		chat_persons.Clear();
		updateBytes();
	}
}
