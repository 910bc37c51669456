/*
 * Builds a ribbon toggle item whose checked state is data-bound to a property of an action object
 * reached through the data context. Binding paths take the form actionName.propertyName, so the
 * object named by actionName must expose that boolean property. With useEventGuard the enabled
 * state is also bound, to a Can-prefixed companion property.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;
    using DevExpress.Xpf.Bars;
    using Extensions;

    /// <summary>
    ///     Factory for class <see cref="BarCheckItem" />
    /// </summary>
    public static class BarCheckItemFactory
    {
        public static BarCheckItem Create(object dataContext,
            string actionName,
            string propertyName,
            string name,
            BitmapImage bitmapImage,
            string toolTip,
            string keyboardShortcut,
            bool useEventGuard,
            GlyphSize glyphSize = GlyphSize.Large)
        {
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

            var item = new BarCheckItem
            {
                Content = name,
                LargeGlyph = bitmapImage,
                Hint = HintBuilder.ConstructHint(toolTip, keyboardShortcut)
            };
            if (glyphSize == GlyphSize.Small)
            {
                item.Glyph = bitmapImage;
                item.RibbonStyle = RibbonItemStyles.SmallWithText;
            }
            else
            {
                item.LargeGlyph = bitmapImage;
            }

            // Example: actionName "Grid" and propertyName "ShowTotals" give the path
            // "Grid.ShowTotals". The binding's Source is the dataContext argument itself, not the
            // item's DataContext, which this factory never sets.
            item.SetBinding(BarCheckItem.IsCheckedProperty, new Binding($"{actionName}.{propertyName}") { Source = dataContext });
            if (useEventGuard)
            {
                // With the same example the path is "Grid.CanShowTotals", so the item is disabled
                // whenever that property is false.
                item.SetBinding(BarCheckItem.IsEnabledProperty, new Binding($"{actionName}.Can{propertyName}") { Source = dataContext });

            }

            return item;
        }
    }
}
