/*
 * Result-not-found exception for a direct schedule item; it passes "Direct" and the Guid to its
 * abstract base.
 */
using System;

namespace Calretec.ExpertEstimation.Exceptions.CostSchedules
{
    public class DirectCostScheduleItemResultNotFoundException : CostScheduleItemResultNotFoundException
    {
        public DirectCostScheduleItemResultNotFoundException(Guid id) : base("Direct", id) { }
    }
}
