/*
 * Creates ribbon button items bound to a command, mapping the library's IconSize onto the two
 * DevExpress glyph sizes. The resulting size decides which glyph slot receives the image. Small
 * sizes fill Glyph and switch the item to small-with-text style, while large sizes fill
 * LargeGlyph. The hint text comes from HintBuilder, which combines the tooltip and the shortcut.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using Content;
    using DevExpress.Xpf.Bars;

    /// <summary>
    ///     Factory for class <see cref="BarButtonItem" />
    /// </summary>
    public static class BarButtonItemFactory
    {
        /// <summary>
        /// Only dataContext, command and name are required. toolTip and keyboardShortcut may be
        /// null, because HintBuilder then returns null or a shortcut-only hint. Example: the
        /// default Large maps to GlyphSize.Large, so the image goes into LargeGlyph.
        /// </summary>
        public static BarButtonItem Create(object dataContext,
            ICommand command,
            string name,
            BitmapImage bitmapImage,
            string toolTip,
            string keyboardShortcut,
            IconSize iconSize = IconSize.Large)
        {
            if (dataContext == null)
            {
                throw new ArgumentNullException(nameof(dataContext));
            }

            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            var glyphSize = ConvertIconSizeToGlyphSize(iconSize);
            var barItemLink = new BarButtonItem
            {
                DataContext = dataContext,
                Command = command,
                Content = name,
                GlyphSize = glyphSize,
                Hint = HintBuilder.ConstructHint(toolTip, keyboardShortcut)
            };

            if (glyphSize == GlyphSize.Small)
            {
                barItemLink.Glyph = bitmapImage;
                barItemLink.RibbonStyle = RibbonItemStyles.SmallWithText;
            }
            else
            {
                barItemLink.LargeGlyph = bitmapImage;
            }

            return barItemLink;
        }

        /// <summary>
        /// Medium collapses to Small, and ExtraLarge and Huge collapse to Large. A value that
        /// matches none of the listed cases throws ArgumentException.
        /// </summary>
        private static GlyphSize ConvertIconSizeToGlyphSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Small:
                case IconSize.Medium:
                    return GlyphSize.Small;
                case IconSize.Large:
                case IconSize.ExtraLarge:
                case IconSize.Huge:
                    return GlyphSize.Large;
                default: throw new ArgumentException("Unexpected icon size");
            }
        }
    }
}
