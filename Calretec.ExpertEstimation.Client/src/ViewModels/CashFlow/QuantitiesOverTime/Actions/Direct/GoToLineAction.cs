/*
 * Runs the ribbon command that lets a user jump to a numbered line. It first asks other components
 * for the current line numbers, then shows a modal dialog built from them. It sends a go-to
 * message only when the user confirms a positive number. Both the request and the message carry
 * the action's LockScope.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.Client.ViewModels.GoToLine;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Actions.Direct;

[RibbonOwnerViewId("0BDFF52D-980A-4D44-8D30-07D70BD16E79")]
[Privilege(typeof (GoToLinePrivilege))]
[RibbonGroup(RibbonGroup.DirectGoTo, 2)]
public class GoToLineAction : GoToLineBaseAction
{

    /// <summary>
    /// These are the same services handed to the base class, kept here for use in OnExecute.
    /// </summary>
    private readonly IClientEventBroker _clientEventBroker;
    private readonly IModalDialogProvider _modalDialogProvider;
    private readonly ISecurityProvider _securityProvider;

    public GoToLineAction(
        IClientEventBroker clientEventBroker,
        IModalDialogProvider modalDialogProvider,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider
    ) : base(clientEventBroker, modalDialogProvider, securityProvider, productEditionProvider)
    {
        _clientEventBroker = clientEventBroker;
        _modalDialogProvider = modalDialogProvider;
        _securityProvider = securityProvider;
    }

    public override void OnExecute()
    {
        // The request is read back after publishing, so LineNumbers must be filled in by its
        // handler during the publish call.
        GetCurrentLineNumbersClientRequest request = new(LockScope);
        _clientEventBroker.PublishClientRequest(request, true);

        var lineNumbers = request.LineNumbers;

        var goToLineViewModel = new GoToLineViewModel(_clientEventBroker, _securityProvider);

        goToLineViewModel.Initialize(lineNumbers);

        var dialogResult = _modalDialogProvider.ShowModal(goToLineViewModel);

        var lineNumberToGoTo = goToLineViewModel.LineNumberToGoTo;

        // Anything but a true result (a cancelled or closed dialog) ends here, as does a missing
        // number or one below 1, such as 0.
        if (dialogResult != true || lineNumberToGoTo is null or < 1)
            return;

        // This is reached only with a confirmed positive number; for example, 12 publishes a
        // message carrying 12.
        GoToLineNumberClientMessage clientMessage = new(LockScope, lineNumberToGoTo.Value);
        _clientEventBroker.PublishClientMessage(clientMessage);
    }

}
