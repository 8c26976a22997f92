public enum SocialNetworkType : byte
{
}
