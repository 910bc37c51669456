/*
 * Not-found exception for a direct schedule item; it passes "Direct" and the item Guid to its
 * abstract base.
 */
using System;

namespace Calretec.ExpertEstimation.Exceptions.CostSchedules
{
    public class DirectCostScheduleItemNotFoundException : CostScheduleItemNotFoundException
    {
        public DirectCostScheduleItemNotFoundException(Guid id) : base("Direct", id) { }
    }
}
