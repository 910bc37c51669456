/*
 * Reads an action's tooltip text from the first RibbonToolTipAttribute on its runtime type;
 * ActionBase.ToolTip returns this value.
 */
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions;

public static class ActionBaseExtensions
{
    public static string ExtractToolTip(this ActionBase op)
    {
        var attr = GetRibbonToolTipAttribute(op);

        // An action type without the attribute yields an empty string, never null.
        return attr?.ToolTip ?? string.Empty;
    }

    private static RibbonToolTipAttribute? GetRibbonToolTipAttribute(ActionBase op)
    {
        return op
               .GetType()
               .GetCustomAttributes<RibbonToolTipAttribute>()
               .FirstOrDefault();
    }
}
