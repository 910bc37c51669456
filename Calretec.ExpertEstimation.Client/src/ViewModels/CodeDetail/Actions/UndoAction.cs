/*
 * Declares the code-detail undo action at position 2 of the TopPane group, just before Redo at 3,
 * gated by UndoPrivilege. The event broker, security provider and edition provider go straight to
 * UndoActionBase, which supplies all of its behavior.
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

[RibbonGroup(RibbonGroup.TopPane, 2)]
[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
[Privilege(typeof(UndoPrivilege))]
public class UndoAction(
	IClientEventBroker clientEventBroker,
	ISecurityProvider securityProvider,
	IProductEditionProvider productEditionProvider)
	: UndoActionBase(
		clientEventBroker, securityProvider, productEditionProvider);
