/*
 * Builds DevExpress ribbon sub-menu items (BarSubItem) in two ways. The first takes a screen and a
 * command, and binds the sub-menu's links to a collection on that screen. The second takes a
 * GroupArea enum value and derives the caption, hint and large icon from it. The second sets no
 * command and no links source. No state is kept between calls, and each call returns a new item.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Resources;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using Caliburn.Micro;
    using Context;
    using DevExpress.Xpf.Bars;
    using Enums;
    using Calretec.ExpertEstimation.Enums;
    using Extensions;
    using ViewModels;

    /// <summary>
    ///     Factory for class <see cref="BarSubItem" />
    /// </summary>
    public static class BarSubItemFactory
    {
        /// <summary>
        /// Fills the sub-menu from the collection at "actionName.propertyName" on the screen; the
        /// hint is the raw tooltip, not built by HintBuilder.
        /// </summary>
        public static BarSubItem Create(IScreen dataContext, ICommand command, string actionName, string propertyName, string name, BitmapImage bitmapImage, string toolTip)
        {
            // Null checks run before anything is built, so a bad call fails before a
            // half-configured item exists; actionName and bitmapImage are not checked here.
            if (dataContext == null)
            {
                throw new ArgumentNullException(nameof(dataContext));
            }

            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (toolTip == null)
            {
                throw new ArgumentNullException(nameof(toolTip));
            }

            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            var barSubItem = new BarSubItem
            {
                Content = name,
                GlyphSize = GlyphSize.Large,
                LargeGlyph = bitmapImage,
                Hint = toolTip,
                Command = command
            };

            // The path joins the two names, so actionName "Export" with propertyName "Formats"
            // binds to dataContext.Export.Formats; setting Source means the binding doesn't rely
            // on the item's inherited DataContext.
            barSubItem.SetBinding(BarSubItem.ItemLinksSourceProperty, new Binding(actionName + "." + propertyName) { Source = dataContext });

            return barSubItem;
        }

        public static BarSubItem Create(GroupArea area)
        {
            var iconAttribute = area.GetAttribute<IconAttribute>();
            // Falls back to the enum name when no IconAttribute is present, e.g. an area named
            // Walls loads "Walls.png".
            var name = (iconAttribute != null ? iconAttribute.IconName : area.ToString()) + ".png";
            // Unlike the other overload, this one also sets RibbonStyle to Large.
            var bsi = new BarSubItem
            {
                Content = area.ToSplitCamelCase(),
                GlyphSize = GlyphSize.Large,
                LargeGlyph = Bitmap.TryLoadIcon(name),
                RibbonStyle = RibbonItemStyles.Large,
                Hint = area.ToDescription()
            };
            return bsi;
        }
    }
}
