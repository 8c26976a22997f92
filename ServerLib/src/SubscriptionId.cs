/// <summary>
/// Ushort subscription IDs, where SI_FIRST_HOT and SI_LAST_HOT alias 2101 and 2104 to bound the hot
/// range.
/// </summary>
public enum SubscriptionId : ushort
{
	SI_DEFAULT = 0,
	SI_1 = 2001,
	SI_HOT_1 = 2101,
	SI_FIRST_HOT = 2101,
	SI_HOT_2 = 2102,
	SI_HOT_3 = 2103,
	SI_HOT_4 = 2104,
	SI_LAST_HOT = 2104
}
