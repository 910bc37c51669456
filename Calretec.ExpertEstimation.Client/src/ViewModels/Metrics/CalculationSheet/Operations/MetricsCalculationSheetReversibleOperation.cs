using System;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations
{
    /// <summary>
    /// Base for undoable changes to the lines of the metric calculation sheet open in one lock
    /// scope. The lines are edited on the client and saved with the sheet.
    /// </summary>
    public abstract class MetricsCalculationSheetReversibleOperation : ReversibleOperationBase
    {
        protected MetricsCalculationSheetReversibleOperation(IClientEventBroker clientEventBroker, Guid lockScope) : base(lockScope)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// The line collection of the calculation sheet screen of this lock scope.
        /// </summary>
        protected BindableCollectionEx<MetricCalculationSheetLineViewModel> GetLineItems()
        {
            var request = new GetMetricCalculationSheetLinesClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request);
            return request.Items;
        }
    }
}
