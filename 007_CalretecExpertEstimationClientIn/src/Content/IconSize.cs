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
        All = Small | Medium | Large | ExtraLarge | Huge
    }
}
