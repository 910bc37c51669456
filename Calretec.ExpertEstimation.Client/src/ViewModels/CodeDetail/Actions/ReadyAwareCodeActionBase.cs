/*
 * Abstract base for direct actions that follow the code focused in the code-detail view. It
 * handles FocusedItemChangedClientMessage for CodeViewModel, keeps the focused code, and asks the
 * framework to re-evaluate whether the action can run. Derived classes read SelectedItem to
 * decide.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Actions;

public abstract class ReadyAwareCodeActionBase(
	ISecurityProvider securityProvider,
	IProductEditionProvider productEditionProvider)
	: ReadOnlyAwareDirectActionBase(
		securityProvider, productEditionProvider), IHandle<FocusedItemChangedClientMessage<CodeViewModel>>
{
	/// <summary>
	/// Stays null until the first focus message arrives, so derived checks must allow for null.
	/// </summary>
	protected CodeViewModel SelectedItem;

	public void Handle(FocusedItemChangedClientMessage<CodeViewModel> clientMessage)
	{
		SelectedItem = clientMessage.FocusedItem;

		// Runs after the field is assigned, so any can-execute check it triggers sees the newly
		// focused code.
		NotifyCanExecuteChanged();
	}
}
