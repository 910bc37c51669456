namespace Calretec.ExpertEstimation.ClientInfrastructure.Content
{
    /// <summary>
    /// The sizes an icon is drawn in; each size is a folder under Content/Icons. A glyph can name
    /// several sizes at once.
    /// </summary>
    [Flags]
    public enum IconSize
    {
        Small = 1,
        Medium = 2,
        Large = 4,
        ExtraLarge = 8,
        Huge = 16,
        All = Small | Medium | Large | ExtraLarge | Huge,

        // Other names the actions give the sizes, by pixel size: 14, 16 and 20 pixel glyphs are
        // Small, 24 pixels Medium, the 32 pixel and the 40 pixel report glyphs Large.
        Size14 = Small,
        Regular14x16 = Small,
        SixteenByFourteen = Small,
        Large16x16 = Small,
        IconSize24X24 = Medium,
        Forty = Large,
        Size14x14 = Small,
        _14x14 = Small,
        Large14X14 = Small,
        Size16 = Small,
        Size16x16 = Small,
        Icon16x16 = Small,
        S16x16 = Small,
        Small16x16 = Small,
        Size20 = Small,
        _32x32 = Large
    }
}
