using System.Collections.Generic;

/// <summary>
/// One product of the bank (OFFERS): its price in dollars and the goods it gives.
/// </summary>
public class ProductInfo
{
    public ProductId product_id;
    public float usd;
    public int crystals;
    public int gold;
    public List<BarrackItemId> heroes = new List<BarrackItemId>();

    /// <summary>
    /// Short id, float dollars, int crystals, int gold, then a byte count of heroes (ushort each).
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        product_id = (ProductId)bytes.ReadInt16();
        usd = bytes.ReadSingle();
        crystals = bytes.ReadInt32();
        gold = bytes.ReadInt32();
        for (int i = bytes.ReadByte(); i > 0; i--)
            heroes.Add((BarrackItemId)bytes.ReadUInt16());
    }
}
