namespace BrireLio
{
    /// <summary>
    /// Screen corner where RavenAds places its icon ad.
    /// </summary>
    public enum IconPosition
    {
        TOPLEFT,
        TOPRIGHT,
        BOTTOMLEFT,
        BOTTOMRIGHT
    }
}
