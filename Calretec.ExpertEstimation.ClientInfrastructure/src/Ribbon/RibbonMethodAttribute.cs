/*
 * Base for attributes that put a view-model method on the ribbon. It resolves the group from a
 * type and records the group area, and subclasses build the bar item from the view model and the
 * MethodInfo.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;
using System.Reflection;
using DevExpress.Xpf.Bars;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.InterApp.UsageReporting;

public abstract class RibbonMethodAttribute : RibbonItemAttribute
{
    /// <summary>
    /// A null group gives a new default group. A type without a public parameterless constructor
    /// makes Activator throw, and a type that is not a RibbonLocationGroup yields null.
    /// </summary>
    protected RibbonMethodAttribute(string name,
        int sortOrder,
        string keyTip,
        string toolTip,
        Type group = null,
        GroupArea groupArea = GroupArea.None) : 
        base(group == null ? RibbonLocations.DefaultGroup : Activator.CreateInstance(group) as RibbonLocationGroup, 
            name, 
            sortOrder, 
            keyTip,
            toolTip)
    {
        GroupArea = groupArea;
    }

    public GroupArea GroupArea { get; set; }

    public abstract BarItem CreateItem(object viewModel, MethodInfo methodInfo, IUsageLog usageLog);
}
