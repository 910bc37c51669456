namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

using DevExpress.Xpf.Ribbon;

/// <summary>
/// Represents menu item definitions
/// </summary>
public class RibbonMenuItemDefinition 
{
    private readonly string _toolTip;
    private readonly int _sortOrder;
    private readonly BackstageItem _item;
    /// <summary>
    /// Set only through the constructor. Entries with false are filtered out by
    /// GlobalRibbonBuilder.
    /// </summary>
    private readonly bool _showInMenu;

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonMenuItemDefinition" /> class.
    /// </summary>
    /// <param name="sortOrder">The sort order.</param>
    /// <param name="item">The item.</param>
    /// <param name="toolTip">The tool tip.</param>
    /// <param name="showInMenu">If set to <c>true</c> [show in menu].</param>
    public RibbonMenuItemDefinition(int sortOrder, BackstageItem item, string toolTip, bool showInMenu)
    {
        _toolTip = toolTip;
        _sortOrder = sortOrder;
        _item = item;
        _showInMenu = showInMenu;
    }

    /// <summary>
    /// Gets the sort order.
    /// </summary>
    /// <value>The sort order.</value>
    public int SortOrder
    {
        get { return _sortOrder; }
    }

    /// <summary>
    /// Gets the item.
    /// </summary>
    /// <value>The item.</value>
    public BackstageItem Item
    {
        get { return _item; }
    }

    /// <summary>
    /// Gets a value indicating whether [show in menu].
    /// </summary>
    /// <value><c>true</c> if [show in menu]; otherwise, <c>false</c>.</value>
    public bool ShowInMenu
    {
        get { return _showInMenu; }
    }

    /// <summary>
    /// Gets the tool tip.
    /// </summary>
    /// <value>The tool tip.</value>
    public string ToolTip
    {
        get { return _toolTip; }
    }
}
