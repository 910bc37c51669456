/*
 * Declares the code-detail redo action at position 3 of the TopPane group, gated by RedoPrivilege.
 * It forwards the event broker, security provider and edition provider to RedoActionBase, which
 * holds all of its behavior; only ribbon placement and the privilege are set here.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CodeSets.Codes;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;

[RibbonGroup(RibbonGroup.TopPane, 3)]
[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
[Privilege(typeof(RedoPrivilege))]
public class RedoAction(
	IClientEventBroker clientEventBroker,
	ISecurityProvider securityProvider,
	IProductEditionProvider productEditionProvider)
	: RedoActionBase(
		clientEventBroker, securityProvider, productEditionProvider);
