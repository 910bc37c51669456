/*
 * Result-not-found exception for an overhead schedule item; it hands "Overhead" and the Guid to
 * its abstract base.
 */
using System;

namespace Calretec.ExpertEstimation.Exceptions.CostSchedules
{
    public class OverheadCostScheduleItemResultNotFoundException : CostScheduleItemResultNotFoundException
    {
        public OverheadCostScheduleItemResultNotFoundException(Guid id) : base("Overhead", id) { }
    }
}
