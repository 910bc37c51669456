/*
 * Turns a class whose name contains "Action" into a ribbon button bound to a matching member of
 * the view model. The constructor resolves the ribbon group and stores the layout and drop-down
 * options. CreateItem cuts the type name at "Action" to get the action name and builds a command
 * and a button for it. It then binds the button's visibility and enabled state to that member's
 * IsAvailable and CanExecute, so the view model must expose a property of that name.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;
using System.Linq;
using System.Reflection;
using DevExpress.Xpf.Bars;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.InterApp.UsageReporting;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories;
using Calretec.ExpertEstimation.ClientInfrastructure.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using System.Windows.Data;
using Binding = System.Windows.Data.Binding;

/// <summary>
/// Adds an item to the ribbon menu that invokes an action.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class RibbonActionAttribute : RibbonItemAttribute
{
    /// <summary>
    /// Only read by CreateItem, where it switches the button to template-rendered content.
    /// </summary>
    private readonly bool _showKeyTip;

    /// <summary>
    /// A null location gives a new default group. Any other type is created through its
    /// parameterless constructor, and a type that is not a RibbonLocationGroup ends up as null
    /// through the as cast.
    /// </summary>
    public RibbonActionAttribute(string name,
                                       int sortOrder,
                                       string keyTip,
                                       string tooltip,
                                       Type ribbonLocation = null,
                                       GroupArea groupArea = GroupArea.None,
                                       GroupType groupType = GroupType.None,
                                       bool showKeyTip = false,
                                       bool showInSplitDropDown = true,
                                       DevExpress.Xpf.Bars.PopupMenuItemsDisplayMode  menuDropDownStyle = PopupMenuItemsDisplayMode.Multiple, 
                                       bool actAsDropdown = false) : 
                        base(ribbonLocation == null ? RibbonLocations.DefaultGroup : Activator.CreateInstance(ribbonLocation) as RibbonLocationGroup, 
                            name, 
                            sortOrder, 
                            keyTip,
                            tooltip)
    {
        _showKeyTip = showKeyTip;
        GroupArea = groupArea;
        GroupType = groupType;
        ShowInSplitDropDown = showInSplitDropDown;
        MenuDropDownStyle = menuDropDownStyle;
        ActAsDropdown = actAsDropdown;
    }

    public GroupArea GroupArea { get; set; }

    public GroupType GroupType { get; set; }

    public bool ShowInSplitDropDown { get; }

    public DevExpress.Xpf.Bars.PopupMenuItemsDisplayMode MenuDropDownStyle { get; }

    public bool ActAsDropdown { get; }

    /// <summary>
    /// Creates the item.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <param name="declaredOnType">Type of the declared on.</param>
    /// <param name="usageLog">The usage log.</param>
    /// <returns></returns>
    public BarItem CreateItem(object viewModel, Type declaredOnType, IUsageLog usageLog)
    {
        // Of the shortcut attributes on the class, the one with the lowest Order is used; with
        // none, shortcut is null.
        var shortcut =
            declaredOnType.GetCustomAttributes<ShortcutAttribute>()
                .OrderBy(s => s.Order)
                .FirstOrDefault()
                ?.ToString();
        // For a type named "ExportReportAction" this gives "ExportReport", which becomes the
        // binding path prefix below.
        string actionName = declaredOnType.Name.AdjustActionName(); 

        var command = new ActionDelegateCommand(viewModel, actionName, usageLog, "RibbonClicked");
        // Unlike method-based items, the view model is the first argument, and the size comes from
        // IconSize, which is Large unless changed.
        BarButtonItem barButtonItem = BarButtonItemFactory.Create(viewModel, command, Name, TryLoadBitmapImage(), ToolTip, shortcut, IconSize);

        // With actionName "ExportReport", this binds to viewModel.ExportReport.IsAvailable.
        barButtonItem.SetBinding(BarItem.IsVisibleProperty, new Binding(actionName + ".IsAvailable") { Source = viewModel });
        barButtonItem.SetBinding(System.Windows.Controls.Primitives.ButtonBase.IsEnabledProperty, new Binding(actionName + ".CanExecute") { Source = viewModel });

        // When key tips are shown, the name and tooltip become the button's content for
        // RibbonItemTemplateSelector to render, and the screen tip is switched off.
        if (_showKeyTip)
        {
            barButtonItem.Content = new { Name, ToolTip };
            barButtonItem.ContentTemplateSelector = new RibbonItemTemplateSelector();
            barButtonItem.ShowScreenTip = false;
        }
        return barButtonItem;
    }
}
