/*
 * Turns an overhead cost schedule managed define context into the single named parameter that the
 * base activator sends when it requests the overhead managed defines view.
 */
using Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewActivators.CostEstimates
{
    /// <summary>
    /// Opens the managed defines of the context's overhead cost schedule item (from its cost
    /// estimate).
    /// </summary>
    public class OverheadCostScheduleEstimateManagedDefineViewActivator
        : ContextualViewActivator<OverheadCostScheduleEstimateManagedDefineActivationContext, OverheadScheduleItemManagedDefinesViewModel>
    {
        public OverheadCostScheduleEstimateManagedDefineViewActivator(IClientEventBroker clientEventBroker)
            : base(clientEventBroker)
        {
        }

        protected override ViewRequestParameter[] CreateParameters(OverheadCostScheduleEstimateManagedDefineActivationContext context)
        {
            // Only the item's Guid is passed, under the name "costScheduleItemId". Unlike the
            // overhead cost estimate activator, this one looks up no item model.
            return new[] { new ViewRequestParameter("costScheduleItemId", context.CostScheduleItemId) };
        }
    }
}
