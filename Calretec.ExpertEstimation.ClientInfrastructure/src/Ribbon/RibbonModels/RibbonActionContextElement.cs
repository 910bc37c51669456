using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;

/// <summary>
/// One ribbon action with its placement (read from its attributes into the registration
/// metadata) while one ribbon is built. The action is created on first use and joined to the
/// owner's lock scope and state context.
/// </summary>
public class RibbonActionContextElement : IRibbonActionContextElement
{
    private readonly Lazy<IRibbonAction> _lazyAction;
    private readonly Guid? _lockScope;
    private readonly IRibbonActionStateContext _stateContext;
    private IRibbonAction _ribbonAction;

    public RibbonActionContextElement(Meta<Lazy<IRibbonAction>, IRibbonActionMetadata> registration, Guid? lockScope,
        IRibbonActionStateContext ribbonActionStateContext)
    {
        var metadata = registration.Metadata;
        _lazyAction = registration.Value;
        _lockScope = lockScope;
        _stateContext = ribbonActionStateContext;
        Order = metadata.Order;
        Caption = metadata.Caption;
        Glyph = metadata.Glyph;
        KeyTip = metadata.KeyTip;
        Group = metadata.Group;
        Page = metadata.Page;
        Category = metadata.Category;
        Owner = metadata.Owner;
        ParentRibbonAction = metadata.ParentRibbonAction;
        IsDynamicRibbonAction = metadata.IsDynamicRibbonAction;
        Shortcut = metadata.Shortcut;
        IconSizes = metadata.IconSizes;
        AppearsOnContextMenu = metadata.AppearsOnContextMenu;
        OnlyAppearsOnContextMenu = metadata.OnlyAppearsOnContextMenu;
        InvisibleAction = metadata.InvisibleAction;
        ForTestingOnly = metadata.ForTestingOnly;
    }

    /// <summary>
    /// An element made in code for an action created by another action (e.g. saved layouts).
    /// </summary>
    public RibbonActionContextElement(int order, IRibbonAction ribbonAction, string caption, string glyph,
        string keyTip = "", IconSize imageSize = IconSize.Small)
    {
        Order = order;
        _ribbonAction = ribbonAction;
        Caption = caption;
        Glyph = glyph;
        KeyTip = keyTip;
        IconSizes = imageSize;
        Shortcut = string.Empty;
    }

    public IRibbonAction RibbonAction
    {
        get
        {
            if (_ribbonAction == null && _lazyAction != null)
            {
                _ribbonAction = _lazyAction.Value;
                if (_lockScope.HasValue && _ribbonAction is IHaveLockScope scoped)
                {
                    scoped.SetLockScope(_lockScope.Value);
                }

                if (_stateContext != null && _ribbonAction is ActionBase actionBase)
                {
                    actionBase.SetRibbonActionStateContext(_stateContext);
                }
            }

            return _ribbonAction;
        }
        set => _ribbonAction = value;
    }

    /// <summary>
    /// Children of a drop-down or split button (those naming a parent action) are built by their
    /// parent, not placed in a group.
    /// </summary>
    public bool IsTopLevelAction => ParentRibbonAction == null;

    public int Order { get; set; }
    public string Caption { get; set; }
    public string Glyph { get; set; }
    public string KeyTip { get; set; }
    public RibbonGroup Group { get; set; }
    public RibbonPage Page { get; set; }
    public RibbonCategory Category { get; set; }
    public Guid Owner { get; set; }
    public Type ParentRibbonAction { get; set; }
    public bool IsDynamicRibbonAction { get; set; }
    public string Shortcut { get; set; }
    public IconSize? IconSizes { get; set; }
    public bool? AppearsOnContextMenu { get; set; }
    public bool? OnlyAppearsOnContextMenu { get; set; }
    public bool? InvisibleAction { get; set; }
    public bool? ForTestingOnly { get; set; }
}
