using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;

/// <summary>
/// Anything the ribbon's templates draw (CommandTemplateSelector picks a template for each kind).
/// </summary>
public abstract class RibbonElement : PropertyChangedBase
{
}

/// <summary>
/// An item of the ribbon or the context menu, bound by the ribbon's templates: the caption, glyph
/// and key tip of its action and the command that runs it.
/// </summary>
public abstract class RibbonItem : RibbonElement
{
    private ICommand _command;
    private string _caption;

    protected RibbonItem(IRibbonActionContextElement element, Guid? id = null)
    {
        Element = element ?? throw new ArgumentNullException(nameof(element));
        Id = id ?? Guid.NewGuid();
        _caption = element.Caption;
    }

    public IRibbonActionContextElement Element { get; }

    public Guid Id { get; }

    public string Caption
    {
        get => _caption;
        set
        {
            if (_caption == value) return;
            _caption = value;
            NotifyOfPropertyChange();
        }
    }

    public string Glyph => Element.Glyph;

    public string KeyTip => Element.KeyTip;

    public string Shortcut => Element.Shortcut;

    public IconSize IconSize => Element.IconSizes ?? IconSize.Small;

    public int Order => Element.Order;

    public RibbonCategory RibbonCategory => Element.Category;

    public RibbonPage RibbonPage => Element.Page;

    public RibbonGroup RibbonGroup => Element.Group;

    public bool AppearsOnContextMenu => Element.AppearsOnContextMenu ?? false;

    public bool OnlyAppearsOnContextMenu => Element.OnlyAppearsOnContextMenu ?? false;

    public bool InvisibleAction => Element.InvisibleAction ?? false;

    /// <summary>
    /// The action the item runs.
    /// </summary>
    public IRibbonAction Action => Element.RibbonAction;

    /// <summary>
    /// The action as an ActionBase (null for actions that are not): it works out whether the item
    /// is available and can execute.
    /// </summary>
    public ActionBase? ActionBase => Element.RibbonAction as ActionBase;

    public string ToolTip => (Element.RibbonAction as IActionWithTooltip)?.ToolTip;

    public ICommand Command
    {
        get => _command;
        set
        {
            if (ReferenceEquals(_command, value)) return;
            _command = value;
            NotifyOfPropertyChange();
        }
    }

    /// <summary>
    /// Called before the ribbon re-evaluates its actions, so a caption or glyph that follows the
    /// action's state is current first.
    /// </summary>
    public virtual void UpdateRibbonActionPropertiesBeforeNotification()
    {
        NotifyOfPropertyChange(nameof(ToolTip));
    }
}

/// <summary>A plain button.</summary>
public class ButtonItem : RibbonItem
{
    public ButtonItem(IRibbonActionContextElement element, Guid? id = null) : base(element, id)
    {
    }

    public delegate ButtonItem Factory(IRibbonActionContextElement element);
}

/// <summary>A button with a line of description (e.g. a saved layout).</summary>
public class ButtonWithDescriptionItem : RibbonItem
{
    public ButtonWithDescriptionItem(IRibbonActionContextElement element, Guid? id = null) : base(element, id)
    {
    }

    public string Description => (Element.RibbonAction as IActionWithTooltip)?.ToolTip;

    public delegate ButtonWithDescriptionItem Factory(IRibbonActionContextElement element);
}

/// <summary>A toggle button bound to the action's IsChecked.</summary>
public class CheckItem : RibbonItem
{
    public CheckItem(IRibbonActionContextElement element, Guid? id = null) : base(element, id)
    {
    }

    public delegate CheckItem Factory(IRibbonActionContextElement element);
}

/// <summary>A combo box bound to the action's values and edit value.</summary>
public class BarEditItem : RibbonItem
{
    public BarEditItem(IRibbonActionContextElement element, Guid? id = null) : base(element, id)
    {
    }

    public delegate BarEditItem Factory(IRibbonActionContextElement element);
}

/// <summary>A colour chooser bound to the action's highlight colour.</summary>
public class ColorEditButtonItem : RibbonItem
{
    public ColorEditButtonItem(IRibbonActionContextElement element, Guid? id = null) : base(element, id)
    {
    }

    public delegate ColorEditButtonItem Factory(IRibbonActionContextElement element);
}

/// <summary>A separator between menu items.</summary>
public class SplitterItem : RibbonItem
{
    public SplitterItem(IRibbonActionContextElement element, Guid? id = null) : base(element, id)
    {
    }

    public delegate SplitterItem Factory(IRibbonActionContextElement element);
}

/// <summary>A drop-down button holding child items, in their order.</summary>
public class DropDownItem : RibbonItem
{
    public DropDownItem(IRibbonActionContextElement element, RibbonItem[] children) : base(element)
    {
        Children = new BindableCollection<RibbonItem>(children ?? Array.Empty<RibbonItem>());
    }

    public BindableCollection<RibbonItem> Children { get; }

    public delegate DropDownItem Factory(IRibbonActionContextElement element, RibbonItem[] children);
}

/// <summary>A split button: clicking runs the first child, the arrow shows all children.</summary>
public class SplitButtonItem : RibbonItem
{
    public SplitButtonItem(IRibbonActionContextElement element, RibbonItem[] children) : base(element)
    {
        Children = new BindableCollection<RibbonItem>(children ?? Array.Empty<RibbonItem>());
    }

    public BindableCollection<RibbonItem> Children { get; }

    public delegate SplitButtonItem Factory(IRibbonActionContextElement element, RibbonItem[] children);
}
