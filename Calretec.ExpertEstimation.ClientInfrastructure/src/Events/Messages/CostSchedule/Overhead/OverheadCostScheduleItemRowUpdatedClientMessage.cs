/*
 * Client message carrying one Guid, set in the constructor; the private setter keeps other classes
 * from changing it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemRowUpdatedClientMessage : ClientMessageBase
    {
        public OverheadCostScheduleItemRowUpdatedClientMessage(Guid id) 
        {
            Id = id;
        }
        
        public Guid Id { get; private set; }
    }
}
