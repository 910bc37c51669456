/*
 * Runs a recalculation of a code set's results from a ribbon button. On execute, it asks the
 * client event broker for the parent id, using the action's LockScope. It then sends one
 * CodeAllocation calculation for that id to the project command service. The security and edition
 * providers only go to the base class, which decides when the action may run.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CodeSets.Codes;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Project;
using System.Windows.Input;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;

/// <summary>
/// F5 with no modifier also triggers this. It runs in the background under "Loading...".
/// </summary>
[RibbonGroup(RibbonGroup.TopPane, 6)]
[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
[RibbonToolTip("Refresh the Code Set calculated results.")]
[RibbonGlyph("Refresh", IconSize.Size14)]
[RibbonCaption("Refresh")]
[Privilege(typeof(RefreshCodesPrivilege))]
[Shortcut(ModifierKeys.None, Key.F5)]
[RibbonKeyTip("RD")]
[ExecutesInBackground("Loading...")]
public class RefreshCodesAction(
	IClientEventBroker clientEventBroker,
	IProjectCommandService projectCommandService,
	ISecurityProvider securityProvider,
	IProductEditionProvider productEditionProvider)
	: ReadyAwareDirectActionBase(
		securityProvider, productEditionProvider), IButtonAction
{
	/// <summary>
	/// Used only to publish the parent-id request. No calculation is made until that publish
	/// returns.
	/// </summary>
	private readonly IClientEventBroker _clientEventBroker = clientEventBroker;
	/// <summary>
	/// Receives the calculation request that uses the resolved parent id.
	/// </summary>
	private readonly IProjectCommandService _projectCommandService = projectCommandService;

	/// <summary>
	/// The two steps must stay in this order, because the calculation's id list is built from the
	/// request's Id after publishing. LockScope comes from the base class and ties the request to
	/// this action's scope.
	/// </summary>
	public override void OnExecute()
	{
		// Id is read straight after publishing, so a handler must fill it in before
		// PublishClientRequest returns.
		var getParentIdClientRequest = new GetParentIdClientRequest(LockScope);
		_clientEventBroker.PublishClientRequest(getParentIdClientRequest);
		// Recalculates only the parent code set, as a single-id parameterless calculation.
		_projectCommandService.InvokeCalculation(new InvokeCalculationRequest
		{
			CalculationType = ScheduledCalculationType.CodeAllocation,
			IdsToCalculate = [getParentIdClientRequest.Id]
		});
	}
}
