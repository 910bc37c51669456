/*
 * Runs carbon profile removal as an undoable step on the carbon profile command service. A
 * successful removal yields a nested re-insert operation built from what the server returned.
 * Running that re-insert yields a new removal, created through the injected Factory for the
 * re-inserted ids, so undo and redo can alternate with each step building its own reverse. A
 * refused removal yields an error message and no reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.Operations;

/// <summary>
/// Removes carbon profiles. When the server refuses, its reasons are the operation's error;
/// otherwise the undo re-inserts the profiles, factors and resource allocations the server
/// returned, and its own undo removes them again.
/// </summary>
public sealed class RemoveCarbonProfileOperation : ReversibleCarbonProfilesOperation
{
    private readonly ICarbonProfileCommandService _carbonProfileCommandService;
    /// <summary>
    /// The factory is handed down to the re-insert step so that step can build the removal that
    /// reverses it.
    /// </summary>
    private readonly Factory _removeOperationFactory;
    private readonly Guid[] _ids;

    public RemoveCarbonProfileOperation(IClientEventBroker clientEventBroker,
        ICarbonProfileCommandService carbonProfileCommandService,
        Factory removeOperationFactory,
        Guid lockScope,
        Guid[] ids)
        : base(clientEventBroker, lockScope)
    {
        _carbonProfileCommandService = carbonProfileCommandService;
        _removeOperationFactory = removeOperationFactory;
        // A null id list becomes an empty array, so the request never carries null ids.
        _ids = ids ?? Array.Empty<Guid>();
    }

    public override ReversibleOperationResult OnExecute()
    {
        var response = _carbonProfileCommandService.RemoveProfile(new RemoveCarbonProfileRequest { Ids = _ids });

        if (!response.Success)
        {
            // The server's rejection reasons are joined one per line into the error text.
            return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ReasonsWhyDeleteWasRejected));
        }

        // The reverse step gets exactly what the server reports it removed: the profiles, the
        // factors and the removed resource allocations. Re-inserting therefore restores all three.
        return new ReversibleOperationResult(new ReInsertCarbonProfileOperation(ClientEventBroker, _carbonProfileCommandService, _removeOperationFactory, LockScope,
            new ReInsertCarbonProfileRequest
            {
                Profiles = response.Profiles,
                Factors = response.Factors,
                RemovedResourceAllocations = response.RemovedResourceAllocations
            }));
    }

    public delegate RemoveCarbonProfileOperation Factory(Guid lockScope, Guid[] ids);

    /// <summary>
    /// Puts removed profiles back; its undo removes the re-inserted ids again.
    /// </summary>
    private sealed class ReInsertCarbonProfileOperation : ReversibleCarbonProfilesOperation
    {
        private readonly ICarbonProfileCommandService _carbonProfileCommandService;
        private readonly Factory _removeOperationFactory;
        private readonly ReInsertCarbonProfileRequest _request;

        public ReInsertCarbonProfileOperation(IClientEventBroker clientEventBroker,
            ICarbonProfileCommandService carbonProfileCommandService,
            Factory removeOperationFactory,
            Guid lockScope,
            ReInsertCarbonProfileRequest request)
            : base(clientEventBroker, lockScope)
        {
            _carbonProfileCommandService = carbonProfileCommandService;
            _removeOperationFactory = removeOperationFactory;
            _request = request;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _carbonProfileCommandService.ReInsertProfile(_request);

            // The new removal targets the ids the server returns from the re-insert, not the ids
            // of the original removal.
            return new ReversibleOperationResult(_removeOperationFactory(LockScope, response.Ids));
        }
    }
}
