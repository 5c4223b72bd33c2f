/// <summary>
/// How a player is unlocked: by reaching a level, with in-game currency or with real money.
/// </summary>
public enum ItemPurchaseTypes
{
    None,
    LevelBased,
    VirtualItem,
    CurrencyItem
}
