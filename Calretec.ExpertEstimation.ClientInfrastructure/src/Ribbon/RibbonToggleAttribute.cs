using System.Linq;
using System.Reflection;
using System.Windows.Data;
using Caliburn.Micro;
using DevExpress.Xpf.Bars;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.InterApp.UsageReporting;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon
{
    /// <summary>
    /// Represents a boolean property that is represented as a toggle item in the ribbon.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class RibbonToggleAttribute : RibbonPropertyAttribute
    {
        /// <summary>
        /// Creates a new instance <see cref="RibbonToggleAttribute"/>
        /// </summary>
        /// <param name="name">Label of the ribbon item</param>
        /// <param name="sortOrder">Defines the order the actions are sorted in a group.</param>
        /// <param name="keyTip">Key tip used to make the element accessible with the keyboard</param>
        /// <param name="toolTip">The tool tip shown when the mouse hovers over the ribbon item</param>
        /// <param name="group">Name of group the item should be put in</param>
        public RibbonToggleAttribute(string name, int sortOrder, string keyTip, string toolTip, System.Type group = null)
            : base(name, sortOrder, keyTip, group, toolTip)
        {

        }

        /// <summary>
        /// Gets or sets the <see cref="UseEventGuard"/> property. Use it to specify whether or not event guards will be used. false value will disable event guards. Default value is false.
        /// </summary>
        public bool UseEventGuard { get; set; }

        /// <summary>
        /// Adds a property as a toggle item in the ribbon control. The item consists of a checkbox and a label.
        /// The checkbox is bound to the property specified so when it is toggled, the state of the bound property is also toggled
        /// between true or false. The label indicates what action is taken when the item is toggled.
        /// </summary>
        /// <param name="viewModel">The owner.</param>
        /// <param name="usageLog">The common usage log
        /// </param>
        /// <remarks>The type of the property can only be bool</remarks>
        public override BarItem CreateItem(IScreen viewModel, string propertyName, System.Type declaredOnType, IUsageLog usageLog)
        {
            // When the declaring type carries several shortcuts, only the one with the lowest
            // Order is shown; with none, the shortcut name stays null.
            var shortcut = declaredOnType.GetCustomAttributes<ShortcutAttribute>().OrderBy(s => s.Order).FirstOrDefault();
            var shortcutName = shortcut?.ToString();
            var image = TryLoadBitmapImage();

            // The action name comes from the declaring type's name, not the property, so the
            // command and both bindings below resolve a member of that name on the view model.
            var actionName = RibbonStringExtensions.AdjustActionName(declaredOnType.Name);
            var checkItem = (BarItem)BarCheckItemFactory.Create(viewModel, actionName, propertyName, Name, image, ToolTip, shortcutName, UseEventGuard, ConvertIconSizeToGlyphSize(IconSize));

            // Clicks go through the action command so they are reported to the usage log under
            // "RibbonClicked", in addition to toggling the bound property.
            checkItem.Command = new ActionDelegateCommand(viewModel, actionName, usageLog, "RibbonClicked");
            // Visibility and enablement are bound by path to the action on the view model; if no
            // such member exists, the binding fails quietly and the item keeps its default state.
            checkItem.SetBinding(BarItem.IsVisibleProperty, new System.Windows.Data.Binding($"{actionName}.IsAvailable") { Source = viewModel });
            checkItem.SetBinding(BarItem.IsEnabledProperty, new System.Windows.Data.Binding($"{actionName}.CanExecute") { Source = viewModel });

            return checkItem;
        }

        /// <summary>
        /// Only two glyph sizes exist, so the five icon sizes collapse into Small and Large; any
        /// new IconSize value must be added here or item creation throws.
        /// </summary>
        private static GlyphSize ConvertIconSizeToGlyphSize(Content.IconSize iconSize)
        {
            switch (iconSize)
            {
                case Content.IconSize.Small:
                case Content.IconSize.Medium:
                    return GlyphSize.Small;
                case Content.IconSize.Large:
                case Content.IconSize.ExtraLarge:
                case Content.IconSize.Huge:
                    return GlyphSize.Large;
                default:
                    // Reached only for an IconSize value not listed above, such as an undefined
                    // enum cast.
                    throw new System.ArgumentException("Unexpected icon size");
            }
        }
    }
}
