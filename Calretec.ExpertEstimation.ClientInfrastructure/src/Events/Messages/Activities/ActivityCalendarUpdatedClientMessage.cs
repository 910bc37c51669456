/*
 * Carries one scenario id. The constructor stores its cashFlowScenarioId argument in the
 * getter-only Id property, so readers must use Id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Activities
{
    public class ActivityCalendarUpdatedClientMessage : ClientMessageBase
    {
        public ActivityCalendarUpdatedClientMessage(Guid cashFlowScenarioId)
        {
            Id = cashFlowScenarioId;
        }

        public Guid Id { get; }
    }
}
