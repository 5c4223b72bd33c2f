/// <summary>
/// In-game currencies used for prices and level rewards.
/// </summary>
public enum CurrencyTypes
{
    Coin
}
