/*
 * Base for attributes that put a view-model property on the ribbon, resolving the group from a
 * type in the same way as the method-based attributes.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;
using Caliburn.Micro;
using Calretec.InterApp.UsageReporting;
using DevExpress.Xpf.Bars;

public abstract class RibbonPropertyAttribute : RibbonItemAttribute
{
    protected RibbonPropertyAttribute(string name, int sortOrder, string keyTip, Type group, string toolTip) : 
        base(group == null ? RibbonLocations.DefaultGroup : Activator.CreateInstance(group) as RibbonLocationGroup, 
            name, 
            sortOrder, 
            keyTip,
            toolTip)
    {
    }

    /// <summary>
    /// Subclasses build the bar item from the screen, the property name and the declaring type, and
    /// get the usage log as well.
    /// </summary>
    public abstract BarItem CreateItem(IScreen viewModel, string propertyName, Type declaredOnType, IUsageLog usageLog);
}
