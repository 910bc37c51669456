/*
 * A ribbon group location, made of the shared element data and the tab that holds the group.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

public class RibbonLocationGroup : RibbonLocationElement
{
    public RibbonLocationGroup(RibbonLocationTab tab, int sortOrder, string name, string keyTip) : base(sortOrder, name, keyTip)
    {
        Tab = tab;
    }

    public RibbonLocationTab Tab { get; set; }
}
