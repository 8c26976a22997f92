/// <summary>
/// Shop item ids as shorts; NO_SHOPITEM_ID is 0, SI_INVICTUS_ARMOR 1.
/// </summary>
public enum ShopItemId : short
{
    NO_SHOPITEM_ID = 0,
    SI_INVICTUS_ARMOR,
}
