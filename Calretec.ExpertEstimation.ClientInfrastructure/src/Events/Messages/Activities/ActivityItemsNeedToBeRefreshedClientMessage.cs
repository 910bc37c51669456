/*
 * Names the cash flow scenarios whose activity items need refreshing. The sequence is stored as
 * given, so a lazy query runs again on each enumeration, and a null argument is not rejected.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Activities
{
    public class ActivityItemsNeedToBeRefreshedClientMessage : ClientMessageBase
    {
        public IEnumerable<Guid> CashFlowScenarioIds { get; set; }

        public ActivityItemsNeedToBeRefreshedClientMessage(IEnumerable<Guid> cashFlowScenarioIds)
        {
            CashFlowScenarioIds = cashFlowScenarioIds;
        }
    }
}
