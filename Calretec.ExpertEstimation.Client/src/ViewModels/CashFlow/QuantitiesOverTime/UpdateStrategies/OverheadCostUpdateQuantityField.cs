/*
 * Binds the shared quantity-cell update logic of UpdateQuantityField to overhead-cost rows, and
 * tags the class with the Quantity member of QuantitiesOverTimeFields.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Operations;
using Calretec.ExpertEstimation.Dtos.Activities;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.UpdateStrategies
{
    [UpdateStrategy(typeof(QuantitiesOverTimeFields), QuantitiesOverTimeFields.Quantity)]
    public class OverheadCostUpdateQuantityField : UpdateQuantityField<OverheadCostQuantitiesOverTimeItemViewModel>
    {
        /// <summary>
        /// Both dependencies go straight to the base class, which does all the work.
        /// </summary>
        public OverheadCostUpdateQuantityField(IClientEventBroker clientEventBroker, UpdateQuantityOperation.Factory operationFactory) 
            : base(clientEventBroker, operationFactory)
        { }
    }
}
