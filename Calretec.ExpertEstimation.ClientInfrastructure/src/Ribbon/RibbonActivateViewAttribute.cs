/*
 * Marks a class as a ribbon item at the given location type, with a RequiresProject flag that
 * starts true and a Modal flag that starts false.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using System;

[AttributeUsage(AttributeTargets.Class)]
public sealed class RibbonActivateViewAttribute : RibbonItemAttribute
{
    public RibbonActivateViewAttribute(Type ribbonLocation,
        string name,
        int sortOrder,
        string keyTip,
        string toolTip) : base(ribbonLocation, name, sortOrder, keyTip, toolTip)
    {
        RequiresProject = true;
    }

    public bool RequiresProject { get; set; }
    
    public bool Modal { get; set; }
}
