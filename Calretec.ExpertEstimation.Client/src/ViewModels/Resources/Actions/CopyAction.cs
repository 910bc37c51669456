/*
 * Defines the ribbon copy command for the resource view by closing the generic copy action base
 * over ResourceItemViewModel rows and ResourceScheduleDetailsClipboardModel clipboard data; all
 * behavior comes from the base, which receives the four injected services unchanged.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Resources.ResourceExplorer;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions;

/// <summary>
/// The attributes place the command in the Clipboard ribbon group at position 2 with key tip CO,
/// tie it to the owning view's identifier, keep it off the context menu, and mark it with
/// CopyPrivilege.
/// </summary>
[RibbonKeyTip("CO")]
[RibbonOwnerViewId("CA37C200-F999-450E-B0D3-C4C574F6589A")]
[AppearsOnContextMenu(false)]
[Privilege(typeof(CopyPrivilege))]
[RibbonCaption("Copy")]
[RibbonToolTip("Copy the selected cells to the clipboard.")]
[RibbonGlyph("Copy", IconSize.Large)]
[RibbonGroup(RibbonGroup.Clipboard, 2)]
public class CopyAction(
    IClientEventBroker clientEventBroker,
    IClipboardContext<ResourceItemViewModel, ResourceScheduleDetailsClipboardModel> clipboardContext,
    ISecurityProvider securityProvider,
    IProductEditionProvider productEditionProvider) : CopyActionBase<ResourceItemViewModel, ResourceScheduleDetailsClipboardModel>(clientEventBroker, clipboardContext, securityProvider, productEditionProvider);
