/// <summary>
/// Identifies a chat participant by a 64-bit id and a nickname; isMe compares the id with the
/// viewer's chat person in GlobalCache, and the binary form is the id followed by the nickname.
/// </summary>
public class ChatPersonInfo
{
	private ulong person_uid;
	private string nick_name = string.Empty;

	public ChatPersonInfo()
	{
	}

	public ChatPersonInfo(ulong person_uid, string nick_name)
	{
		this.person_uid = person_uid;
		this.nick_name = nick_name;
	}

	public ulong personId { get { return person_uid; } }
	public string nickName { get { return nick_name; }
		set { nick_name = value; }
	}
	public bool isMe { get { return person_uid == GlobalCache.chat_person.chat_person_info.personId; } }

	public void fromBytes(MyBinaryReader bytes)
	{
		person_uid = bytes.ReadUInt64();
		nick_name = bytes.ReadString();
	}

	public void toBytes(ByteArray bytes)
	{
		bytes.writeUnsignedLong(person_uid);
		bytes.writeString( nickName );
	}
}
