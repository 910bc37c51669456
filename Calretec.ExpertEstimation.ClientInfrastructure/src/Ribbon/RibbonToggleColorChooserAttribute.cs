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
    /// Represents a boolean property that is represented as a split button item in the ribbon.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class RibbonToggleColorChooserAttribute : RibbonPropertyAttribute
    {
        /// <summary>
        /// Creates a new instance <see cref="RibbonToggleColorChooserAttribute"/>
        /// </summary>
        /// <param name="name">Label of the ribbon item</param>
        /// <param name="sortOrder">Defines the order the actions are sorted in a group.</param>
        /// <param name="keyTip">Key tip used to make the element accessible with the keyboard</param>
        /// <param name="toolTip">The tool tip shown when the mouse hovers over the ribbon item</param>
        /// <param name="group">Name of group the item should be put in</param>
        public RibbonToggleColorChooserAttribute(string name, int sortOrder, string keyTip, string toolTip, System.Type group = null)
            : base(name, sortOrder, keyTip, group, toolTip)
        {

        }

        /// <summary>
        /// Gets or sets the <see cref="UseEventGuard"/> property. Use it to specify whether or not event guards will be used. false value will disable event guards. Default value is false.
        /// </summary>
        public bool UseEventGuard { get; set; }

        /// <summary>
        /// Adds a property as a color chooser toggle ribbon control. The item consists of a split button checkbox and an icon with a drop down menu
        /// that allows choosing a color.
        /// The checkbox is bound to the property specified so when it is toggled, the state of the bound property is also toggled
        /// between true or false, the drop down allows to pick a different color from the palettes at the bottom.
        /// The color is bound to the property specified,
        /// so when the toggle button is pressed the current color is applied.
        /// </summary>
        /// <param name="viewModel">The owner.</param>
        /// <param name="propertyName">The name of the property the toggle button describes.</param>
        /// <param name="usageLog">The common usage log
        /// </param>
        public override BarItem CreateItem(IScreen viewModel, string propertyName, System.Type declaringType, IUsageLog usageLog)
        {
            // As with the toggle item, the action is named after the declaring type, and the
            // bindings below depend on the view model exposing a member with that name.
            var actionName = RibbonStringExtensions.AdjustActionName(declaringType.Name);
            // The lowest-ordered shortcut wins; null is passed on when the type declares none.
            var shortcut = declaringType.GetCustomAttributes<ShortcutAttribute>().OrderBy(s => s.Order).FirstOrDefault();
            var shortcutName = shortcut?.ToString();

            // Unlike the toggle item, no image or glyph size is passed, so IconSize and any bitmap
            // are not used for the colour chooser.
            var colorChooser = (BarItem)BarColorItemFactory.Create(viewModel, actionName, propertyName, Name, shortcutName, ToolTip, UseEventGuard);
            // The same command type and usage event as the toggle item, so clicks on both item
            // kinds are logged alike.
            colorChooser.Command = new ActionDelegateCommand(viewModel, actionName, usageLog, "RibbonClicked");
            // Hidden when the action is unavailable and disabled when it cannot execute, both read
            // through path bindings on the view model.
            colorChooser.SetBinding(BarItem.IsVisibleProperty, new System.Windows.Data.Binding($"{actionName}.IsAvailable") { Source = viewModel });
            colorChooser.SetBinding(BarItem.IsEnabledProperty, new System.Windows.Data.Binding($"{actionName}.CanExecute") { Source = viewModel });

            return colorChooser;
        }
    }
}
