/*
 * Declares a ribbon action whose behavior comes entirely from its base class, which receives the
 * injected event broker, security provider and edition provider unchanged. Its attributes put it
 * at position 0 of the OutlineViewExtension group, under the same owner view id as its sibling
 * actions.
 */
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;

[RibbonGroup(RibbonGroup.OutlineViewExtension, 0)]
[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
public class OpenFilterEditorAction(
	IClientEventBroker clientEventBroker,
	ISecurityProvider securityProvider,
	IProductEditionProvider productEditionProvider)
	: OpenFilterEditorActionTreeListViewBase(
		clientEventBroker, securityProvider, productEditionProvider);
