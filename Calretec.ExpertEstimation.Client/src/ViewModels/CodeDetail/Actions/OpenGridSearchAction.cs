/*
 * Declares a ribbon action that only adds ribbon metadata to its base class, which gets the event
 * broker, security provider and edition provider as passed in. It takes position 2 of the
 * OutlineViewExtension group, under the owner view id shared by the other code-detail actions.
 */
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;

[RibbonGroup(RibbonGroup.OutlineViewExtension, 2)]
[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
public class OpenGridSearchAction(
	IClientEventBroker clientEventBroker,
	ISecurityProvider securityProvider,
	IProductEditionProvider productEditionProvider)
	: OpenGridSearchActionTreeListActionBase(
		clientEventBroker, securityProvider, productEditionProvider);
