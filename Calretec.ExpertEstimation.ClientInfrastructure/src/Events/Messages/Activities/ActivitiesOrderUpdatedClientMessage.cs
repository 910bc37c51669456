/*
 * Signals that the activity order changed for one cash flow scenario. The private setter keeps the
 * scenario id fixed once it is constructed.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Activities
{
    public class ActivitiesOrderUpdatedClientMessage : ClientMessageBase
    {
        public ActivitiesOrderUpdatedClientMessage(Guid cashFlowScenarioId)
        {
            CashFlowScenarioId = cashFlowScenarioId;
        }

        public Guid CashFlowScenarioId { get; private set; }
    }
}
