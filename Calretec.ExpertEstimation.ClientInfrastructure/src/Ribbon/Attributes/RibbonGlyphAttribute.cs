namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes
{
    using System;
    using Content;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Enum)]
    public class RibbonGlyphAttribute : Attribute
    {
        /// <summary>
        /// By default the glyph is allowed at Small, Medium and Large sizes; the sizes are combined
        /// as flags.
        /// </summary>
        public RibbonGlyphAttribute(string glyphnName, IconSize iconSizes = IconSize.Small | IconSize.Medium | IconSize.Large)
        {
            GlyphName = glyphnName;
            IconSizes = iconSizes;
        }
        public string GlyphName { get; set; }
        public IconSize IconSizes { get; }
        /// <summary>
        ///     Order specifies order in which the options are displayed in the sidesheet.<br />
        ///     Defaults to 0.
        /// </summary>
        public int Order { get; set; }
    }
}
