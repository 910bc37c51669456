namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.InterApp.UsageReporting;
using DevExpress.Xpf.Bars;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories;
using Binding = System.Windows.Data.Binding;

/// <summary>
/// Adds a collection property of <see cref="RibbonActionAttribute"/> to the ribbon.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class RibbonListAttribute : RibbonPropertyAttribute
{
    public RibbonListAttribute(string name,
        int sortOrder,
        string keyTip,
        string toolTip,
        Type group = null)
        : base(name, sortOrder, keyTip, group, toolTip)
    {
    }

    /// <summary>
    /// Creates the item.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <param name="propertyName">The name of the property.</param>
    /// <param name="declaredOnType">Type of the declared on.</param>
    /// <param name="usageLog">The usage log.</param>
    /// <returns></returns>
    public override BarItem CreateItem(IScreen viewModel, string propertyName, Type declaredOnType, IUsageLog usageLog)
    {
        var actionName = declaredOnType.Name.AdjustActionName(); 
        var command = new ActionDelegateCommand(viewModel, actionName, usageLog, "RibbonClicked");

        var barSubItem = BarSubItemFactory.Create(viewModel, command, actionName, propertyName, Name, TryLoadBitmapImage(), ToolTip);
        barSubItem.SetBinding(BarItem.IsVisibleProperty, new Binding(actionName + ".IsAvailable") { Source = viewModel });
        barSubItem.SetBinding(System.Windows.Controls.Primitives.ButtonBase.IsEnabledProperty, new Binding(actionName + ".CanExecute") { Source = viewModel });

        return barSubItem;
    }
}
