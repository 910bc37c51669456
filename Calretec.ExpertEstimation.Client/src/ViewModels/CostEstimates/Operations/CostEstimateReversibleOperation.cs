/*
 * Base for reversible operations on the lines under a lock scope. It gets the lines by publishing
 * a lines request through the client event broker and reading what the handler put into it.
 */
using System;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    /// <summary>
    /// Base for operations on the lines of the cost estimate open under the lock scope.
    /// </summary>
    public abstract class CostEstimateReversibleOperation : ReversibleOperationBase
    {
        protected CostEstimateReversibleOperation(IClientEventBroker clientEventBroker, Guid lockScope) : base(lockScope)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// Returns Items as it comes back, so it can be null; callers must check.
        /// </summary>
        protected BindableCollectionEx<CostEstimateLineViewModel> GetLineItems() => GetLinesRequest().Items;

        protected CostEstimateLinesClientRequest GetLinesRequest()
        {
            var request = new CostEstimateLinesClientRequest(LockScope);
            // Each call publishes a new request, so every read gets the current lines and mode.
            ClientEventBroker.PublishClientRequest(request);
            return request;
        }
    }
}
