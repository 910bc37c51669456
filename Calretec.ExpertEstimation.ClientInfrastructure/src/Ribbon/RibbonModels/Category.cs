using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;

/// <summary>
/// A category of the ribbon (default or contextual) and its pages.
/// </summary>
public class Category : PropertyChangedBase
{
    public Category(string caption, RibbonCategory ribbonCategory)
    {
        Caption = caption;
        RibbonCategory = ribbonCategory;
    }

    public string Caption { get; }

    public RibbonCategory RibbonCategory { get; }

    public BindableCollection<Page> Pages { get; } = new BindableCollection<Page>();

    /// <summary>
    /// Every item on the category's pages.
    /// </summary>
    public IEnumerable<RibbonItem> Items => Pages.SelectMany(p => p.Items);

    public void AddPage(Page page) => Pages.Add(page);

    public delegate Category Factory(string caption, RibbonCategory ribbonCategory);
}

/// <summary>
/// A page (tab) of the ribbon and its groups.
/// </summary>
public class Page : PropertyChangedBase
{
    private bool _isSelected;

    public Page(string caption, RibbonPage ribbonPage, string keyTip)
    {
        Caption = caption;
        RibbonPage = ribbonPage;
        KeyTip = keyTip;
    }

    public string Caption { get; }

    public RibbonPage RibbonPage { get; }

    public string KeyTip { get; }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            if (_isSelected == value) return;
            _isSelected = value;
            NotifyOfPropertyChange();
        }
    }

    public BindableCollection<Group> Groups { get; } = new BindableCollection<Group>();

    public IEnumerable<RibbonItem> Items => Groups.SelectMany(g => g.Items);

    public void AddGroup(Group group) => Groups.Add(group);

    public delegate Page Factory(string caption, RibbonPage ribbonPage, string keyTip);
}

/// <summary>
/// A group of a ribbon page and its items, kept in their order.
/// </summary>
public class Group : PropertyChangedBase
{
    public Group(string caption, RibbonGroup ribbonGroup)
    {
        Caption = caption;
        RibbonGroup = ribbonGroup;
    }

    public string Caption { get; }

    public RibbonGroup RibbonGroup { get; }

    public BindableCollection<RibbonItem> Items { get; } = new BindableCollection<RibbonItem>();

    /// <summary>
    /// Inserts the item before the first item of a higher order, so the group stays sorted.
    /// </summary>
    public void AddItem(RibbonItem item)
    {
        var index = 0;
        while (index < Items.Count && Items[index].Order <= item.Order)
        {
            index++;
        }

        Items.Insert(index, item);
    }

    public delegate Group Factory(string caption, RibbonGroup ribbonGroup);
}
