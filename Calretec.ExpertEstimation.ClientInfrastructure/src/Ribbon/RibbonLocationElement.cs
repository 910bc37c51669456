namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

/// <summary>
/// Base for ribbon tabs and groups, holding a sort order, a display name and a key tip, all
/// settable after construction.
/// </summary>
public abstract class RibbonLocationElement
{
    protected RibbonLocationElement(int sortOrder, string name, string keyTip)
    {
        SortOrder = sortOrder;
        Name = name;
        KeyTip = keyTip;
    }

    public int SortOrder { get; set; }
    
    public string Name { get; set; }
    
    public string KeyTip { get; set; }
}
