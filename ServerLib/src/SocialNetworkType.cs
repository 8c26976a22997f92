/// <summary>
/// Kinds of social network, each stored as a single byte value.
/// </summary>
public enum SocialNetworkType : byte
{
}
