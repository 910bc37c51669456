/*
 * Adds one new carbon profile through the command service and returns a reversible result whose
 * undo removes exactly the profiles the service reported back. The removal runs under the same
 * lock scope as the addition.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.Operations;

public sealed class AddCarbonProfileOperation : ReversibleCarbonProfilesOperation
{
    private readonly ICarbonProfileCommandService _carbonProfileCommandService;
    private readonly RemoveCarbonProfileOperation.Factory _removeOperationFactory;

    public AddCarbonProfileOperation(IClientEventBroker clientEventBroker,
        ICarbonProfileCommandService carbonProfileCommandService,
        RemoveCarbonProfileOperation.Factory removeOperationFactory,
        Guid lockScope)
        : base(clientEventBroker, lockScope)
    {
        _carbonProfileCommandService = carbonProfileCommandService;
        _removeOperationFactory = removeOperationFactory;
    }

    public override ReversibleOperationResult OnExecute()
    {
        // The request is sent empty, so the service decides what the new profile contains. Every
        // returned item's id is kept, so undo removes all of them and not just the first.
        var ids = _carbonProfileCommandService.AddProfile(new AddCarbonProfileRequest())
         .Items
         .Select(i => i.Id)
         .ToArray();

        return new ReversibleOperationResult(_removeOperationFactory(LockScope, ids));
    }

    public delegate AddCarbonProfileOperation Factory(Guid lockScope);
}
