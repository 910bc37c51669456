using System;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.Operations;

/// <summary>
/// Base of the undoable carbon profile operations, run in the carbon profiles view's lock scope.
/// </summary>
public abstract class ReversibleCarbonProfilesOperation : ReversibleOperationBase
{
    protected ReversibleCarbonProfilesOperation(IClientEventBroker clientEventBroker, Guid lockScope) : base(lockScope)
    {
        ClientEventBroker = clientEventBroker;
    }

    protected IClientEventBroker ClientEventBroker { get; }
}
