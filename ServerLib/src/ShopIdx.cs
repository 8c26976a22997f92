/// <summary>
/// The shop an item is sold in, a byte of its catalogue record.
/// </summary>
public enum ShopIdx : byte
{
}
