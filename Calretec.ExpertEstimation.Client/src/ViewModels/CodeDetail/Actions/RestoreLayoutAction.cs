/*
 * Declares the Restore Layout button at position 20 of the DetailSubBar group, with its caption,
 * tooltip, RL key tip and 14-pixel glyph. It adds only ribbon metadata. The event broker, grid
 * layout manager, security provider and edition provider are forwarded unchanged to
 * RestoreLayoutActionBase, which does the restoring.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;

[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
[RibbonToolTip("Restore the default layout.")]
[RibbonCaption("Restore Layout")]
[RibbonKeyTip("RL")]
[RibbonGroup(RibbonGroup.DetailSubBar, 20)]
[RibbonGlyph("RestoreLayout", IconSize.Size14)]
public class RestoreLayoutAction(
	IClientEventBroker clientEventBroker,
	IGridLayoutManager gridLayoutManager,
	ISecurityProvider securityProvider,
	IProductEditionProvider productEditionProvider)
	: RestoreLayoutActionBase(
		clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider);
