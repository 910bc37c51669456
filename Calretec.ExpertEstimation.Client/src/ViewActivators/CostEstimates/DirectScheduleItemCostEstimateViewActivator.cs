/*
 * Builds the view request parameters for a direct cost schedule item's cost estimate. The
 * context's Guid is resolved to the item's data model through the direct cost schedule provider,
 * and that model is passed to the base activator along with a fixed schedule type.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.Selection;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates
{
    /// <summary>
    /// Opens the cost estimate of the context's direct cost schedule item (the item's data model
    /// from the schedule provider).
    /// </summary>
    public class DirectScheduleItemCostEstimateViewActivator
        : ContextualViewActivator<DirectScheduleItemCostEstimateActivationContext, DirectCostScheduleItemCostEstimateViewModel>
    {
        private readonly IDirectCostScheduleProvider _costScheduleProvider;

        public DirectScheduleItemCostEstimateViewActivator(IClientEventBroker clientEventBroker, IDirectCostScheduleProvider costScheduleProvider)
            : base(clientEventBroker)
        {
            _costScheduleProvider = costScheduleProvider;
        }

        protected override ViewRequestParameter[] CreateParameters(DirectScheduleItemCostEstimateActivationContext context)
        {
            // The model is fetched at activation time, so the view gets the item as the provider
            // holds it at that moment. Whatever GetModelForId returns for an unknown Id is passed
            // on unchanged. The schedule type is always DirectCostSchedule.
            return new[]
            {
                new ViewRequestParameter("costScheduleItem", _costScheduleProvider.GetModelForId(context.CostScheduleItemId)),
                new ViewRequestParameter("scheduleType", CostScheduleType.DirectCostSchedule)
            };
        }
    }
}
