/*
 * Builds a reversible operation that removes the allocations of every code in the current code
 * set, not just the selected codes. Confirm asks the user first with a Yes/No box. BuildOperation
 * then publishes a GetParentIdClientRequest scoped to LockScope to learn the code set id, and
 * reads the Id back right after publishing, so it depends on the request being answered during the
 * publish call. It looks the set up through ICodeProvider, collects the ids of all its items, and
 * passes them with the lock scope to the injected operation factory. Six allocation-editing
 * privileges cover resource, direct-cost and overhead-cost allocations.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.DirectScheduleAllocations;
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.OverheadScheduleAllocations;
using Calretec.ExpertEstimation.Security.CodeSets.Allocations.ResourceAllocations;
using System.Linq;
using System.Windows;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;

[RibbonOwnerViewId("84C5443B-FB5D-42EC-971D-519D8829D539")]
[RibbonToolTip("Remove all code allocations in this code set.")]
[RibbonGlyph("RemoveCodeAllocations", IconSize.Size14)]
[RibbonKeyTip("X")]
[RibbonGroup(RibbonGroup.TopPaneEdit, 3)]
[RibbonCaption("Remove All Allocations")]
[Privilege(typeof(EditResourceAllocationsPrivilege),
	typeof(EditGroupResourceCostCostEstimateAllocationsPrivilege),
	typeof(EditDirectCostAllocationsPrivilege),
	typeof(EditDirectCostCostEstimateAllocationsPrivilege),
	typeof(EditOverheadCostAllocationsPrivilege),
	typeof(EditOverheadCostCostEstimateAllocationsPrivilege))]
public class RemoveAllAllocationsAction : ReadOnlyAwareReversibleActionBase, IButtonAction
{
	/// <summary>
	/// Used only to publish the request that resolves the current code set id.
	/// </summary>
	private readonly IClientEventBroker _clientEventBroker;
	/// <summary>
	/// Delegate that creates the removal operation from a lock scope, a code set id and code ids.
	/// </summary>
	private readonly RemoveCodeAllocationsOperation.Factory _operationFactory;
	private readonly IModalDialogProvider _modalDialogProvider;
	private readonly ICodeProvider _codeProvider;

	public RemoveAllAllocationsAction(ISecurityProvider securityProvider,
		IClientEventBroker clientEventBroker,
		RemoveCodeAllocationsOperation.Factory operationFactory,
		IModalDialogProvider modalDialogProvider,
		ICodeProvider codeProvider,
		IProductEditionProvider productEditionProvider) : base(
		securityProvider, productEditionProvider)
	{
		_clientEventBroker = clientEventBroker;
		_operationFactory = operationFactory;
		_modalDialogProvider = modalDialogProvider;
		_codeProvider = codeProvider;
	}

	/// <summary>
	/// Returns true only when the dialog returns Yes; No, which is also passed as the default
	/// result, or any other answer cancels the action.
	/// </summary>
	public override bool Confirm()
	{
		return _modalDialogProvider.ShowMessageBox(
			"Are you sure you want to remove all code allocations for the selected code set?",
			"Remove All Allocations", MessageBoxButton.YesNo, MessageBoxImage.None, MessageBoxResult.No) ==
			MessageBoxResult.Yes;
	}

	/// <summary>
	/// Called after Confirm succeeds; the request, lookup and factory call must run in this order
	/// because each step needs the id the previous step produced.
	/// </summary>
	public override IReversibleOperation BuildOperation()
	{
		var getParentIdClientRequest = new GetParentIdClientRequest(LockScope);
		_clientEventBroker.PublishClientRequest(getParentIdClientRequest);

		// If the resolved id names no known code set, the action fails with an exception instead
		// of building an operation that affects nothing.
		if (!_codeProvider.TryGetCodeSet(getParentIdClientRequest.Id, out var codeSet))
		{
			throw new ExpertEstimationException(
				$"Code Set with Id {getParentIdClientRequest.Id} does not exist.");
		}

		// Takes every item's id from the set regardless of selection; an empty set gives an empty
		// array, which is passed on as is.
		var codesToRemove = codeSet.Items.Select(c => c.Id).ToArray();

		return _operationFactory.Invoke(LockScope, getParentIdClientRequest.Id,
			codesToRemove);
	}
}
