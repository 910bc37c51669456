/*
 * Turns a view-model method marked with this attribute into a ribbon button. The base class
 * resolves the ribbon group, falling back to a new default group when none is given. CreateItem
 * picks the method's first shortcut, wraps the method name in a command that gets the usage log
 * and the label "RibbonClicked", and builds a large button with the attribute's name, icon and
 * tooltip.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;
using System.Linq;
using DevExpress.Xpf.Bars;
using System.Reflection;
using Calretec.InterApp.UsageReporting;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

/// <summary>
/// Adds a method to the ribbon menu that invokes an action method.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class MethodRibbonActionAttribute : RibbonMethodAttribute
{
    public MethodRibbonActionAttribute(string name,
        int sortOrder,
        string keyTip,
        string tooltip,
        Type group = null,
        GroupArea groupArea = GroupArea.None) : 
        base(name, sortOrder, keyTip, null, group, groupArea)
    {
        // The base constructor is handed null for the tooltip, so the tooltip is set here.
        ToolTip = tooltip;
    }

    /// <summary>
    /// Creates the item.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <param name="methodInfo">The method information.</param>
    /// <param name="usageLog">The usage log.</param>
    /// <returns></returns>
    public override BarItem CreateItem(object viewModel, MethodInfo methodInfo, IUsageLog usageLog)
    {
        // With several ShortcutAttribute instances on the method, the one with the smallest Order
        // is used; with none, shortcut stays null.
        var shortcutAttribute = methodInfo.GetCustomAttributes<ShortcutAttribute>()
            .OrderBy(s => s.Order)
            .FirstOrDefault();
        string shortcut = shortcutAttribute?.ToString();

        var command = new MethodActionDelegateCommand(viewModel, methodInfo.Name, usageLog, "RibbonClicked");

        // The command is passed as both of the first two arguments, and the size is fixed at Large
        // rather than read from the IconSize property.
        return BarButtonItemFactory.Create(command, command, Name, TryLoadBitmapImage(), ToolTip, shortcut, IconSize.Large);
    }
}
