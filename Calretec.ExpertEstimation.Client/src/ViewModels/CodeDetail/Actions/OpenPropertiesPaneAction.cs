/*
 * Declares a ribbon action at position 5 of the TopPane group, with a tooltip, whose behavior
 * lives in its base class. Unlike its siblings, it takes the security provider, edition provider
 * and event broker in that order, which matches the base constructor it forwards them to.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;

[RibbonGroup(RibbonGroup.TopPane, 5)]
[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
[RibbonToolTip("View the properties of the selected codes(s).")]
public class OpenPropertiesPaneAction(
	ISecurityProvider securityProvider,
	IProductEditionProvider productEditionProvider,
	IClientEventBroker clientEventBroker)
	: OpenPropertiesPaneActionBase(
		securityProvider, productEditionProvider, clientEventBroker);
