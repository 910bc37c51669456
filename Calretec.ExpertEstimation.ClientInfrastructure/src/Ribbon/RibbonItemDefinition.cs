/*
 * Pairs a built ribbon item with its location group, its sort order within that group and a
 * tooltip. The global builder groups definitions by the group's tab and the group, then orders
 * them by SortOrder.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using DevExpress.Xpf.Bars;

public class RibbonItemDefinition
{
    public RibbonItemDefinition(RibbonLocationGroup group, int sortOrder, BarItem item, string tooltip)
    {
        Group = group;
        SortOrder = sortOrder;
        Item = item;
        ToolTip = tooltip;
    }

    public RibbonLocationGroup Group { get; set; }
    
    public int SortOrder { get; protected set; }
    
    public BarItem Item { get; protected set; }

    public bool ShowInMenu { get; set; }

    public string ToolTip { get; protected set; }
}
