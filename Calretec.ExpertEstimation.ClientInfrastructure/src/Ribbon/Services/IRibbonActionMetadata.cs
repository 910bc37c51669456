/*
 * Read-only description of a ribbon action: its caption, glyph, key tip and shortcut, its place by
 * category, page and group, its sort order, owner id and parent action type, and nullable flags
 * for icon sizes, context-menu, visibility and testing options.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;

public interface IRibbonActionMetadata
{
    int Order { get; }
    string Caption { get; }
    string Glyph { get; }
    string KeyTip { get; }
    RibbonGroup Group { get; }
    RibbonPage Page { get; }
    RibbonCategory Category { get; }
    Guid Owner { get; }
    /// <summary>
    /// The parent is given as a Type rather than an instance.
    /// </summary>
    Type ParentRibbonAction { get; }
    bool IsDynamicRibbonAction { get; }
    string Shortcut { get; }
    IconSize? IconSizes { get; }
    bool? AppearsOnContextMenu { get; }
    bool? OnlyAppearsOnContextMenu { get; }
    bool? InvisibleAction { get; }
    bool? ForTestingOnly { get; }
}
