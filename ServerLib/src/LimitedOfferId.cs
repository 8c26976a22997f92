/// <summary>
/// The limited offers (heroes, gold and crystals for a short time); ids in the 4000 range, apart
/// from the other offers, as ProductId holds them.
/// </summary>
public enum LimitedOfferId : ushort
{
    LOI_1 = 4001,
    LOI_2 = 4002,
    LOI_3 = 4003
}
