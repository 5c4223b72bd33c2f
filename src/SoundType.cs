/// <summary>
/// The music loops and one-shot effects GDK_SFXController can play.
/// </summary>
public enum SoundType
{
    GameSplash,
    MenusMusic,
    GamePlayMusic,
    LevelComplete,
    LevelFailed,
    ButtonPressed,
    CountDown,
    CurrencyItemPurchase,
    VirtualItemPurchased
}
