/*
 * A ribbon tab location, carrying only a sort order, a name and a key tip.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

public class RibbonLocationTab : RibbonLocationElement
{
    public RibbonLocationTab(int sortOrder, string name, string keyTip) : base(sortOrder, name, keyTip) {}
}
