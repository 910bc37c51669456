using System;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.TakeOffs;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations
{
    /// <summary>
    /// Base for undoable changes to the lines of the take-off open in one lock scope. The lines are
    /// edited on the client and saved with the take-off.
    /// </summary>
    public abstract class TakeOffReversibleOperation : ReversibleOperationBase
    {
        protected TakeOffReversibleOperation(IClientEventBroker clientEventBroker, Guid lockScope) : base(lockScope)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// The line collection of the take-off screen of this lock scope.
        /// </summary>
        protected BindableCollectionEx<TakeOffLineViewModel> GetLineItems()
        {
            var request = new TakeOffLinesClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request);
            return request.Items;
        }
    }
}
