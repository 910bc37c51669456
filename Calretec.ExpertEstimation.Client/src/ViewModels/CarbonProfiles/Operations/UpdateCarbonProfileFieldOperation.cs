/*
 * Sends a batch of carbon profile field changes as one undoable step. Each instance holds the
 * requests to send and the requests that undo them. After a successful send it builds its reverse
 * through the Factory with the two arrays swapped, so the reverse sends the old values and its own
 * reverse sends the new values again.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.Operations;

/// <summary>
/// Sends field changes of carbon profiles to the server; its reverse sends the old values.
/// </summary>
public sealed class UpdateCarbonProfileFieldOperation : ReversibleCarbonProfilesOperation
{
    private readonly ICarbonProfileCommandService _carbonProfileCommandService;
    private readonly Factory _updateOperationFactory;
    private readonly UpdateCarbonProfileFieldRequestDto[] _requests;
    private readonly UpdateCarbonProfileFieldRequestDto[] _undoRequests;

    public UpdateCarbonProfileFieldOperation(IClientEventBroker clientEventBroker,
        ICarbonProfileCommandService carbonProfileCommandService,
        Factory updateOperationFactory,
        Guid lockScope,
        UpdateCarbonProfileFieldRequestDto[] requests,
        UpdateCarbonProfileFieldRequestDto[] undoRequests)
        : base(clientEventBroker, lockScope)
    {
        _carbonProfileCommandService = carbonProfileCommandService;
        _updateOperationFactory = updateOperationFactory;
        _requests = requests;
        _undoRequests = undoRequests;
    }

    public override ReversibleOperationResult OnExecute()
    {
        // With no requests nothing is sent, and the Stop result is returned in place of a reverse
        // step.
        if (!_requests.Any())
        {
            return new ReversibleOperationResult(ReversibleOperationBase.Stop);
        }

        var response = _carbonProfileCommandService.UpdateFields(new UpdateCarbonProfileFieldsRequest(_requests));

        if (!response.Success)
        {
            // The server's error messages are joined one per line into the error text.
            return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
        }

        // The arguments are swapped here. The undo requests become the new step's requests, and
        // the current requests become its undo.
        return new ReversibleOperationResult(_updateOperationFactory(LockScope, _undoRequests, _requests));
    }

    public delegate UpdateCarbonProfileFieldOperation Factory(Guid lockScope, UpdateCarbonProfileFieldRequestDto[] requests, UpdateCarbonProfileFieldRequestDto[] undoRequests);
}
