/*
 * Not-found exception for an overhead schedule item; it passes "Overhead" and the item Guid to its
 * abstract base.
 */
using System;

namespace Calretec.ExpertEstimation.Exceptions.CostSchedules
{
    public class OverheadCostScheduleItemNotFoundException : CostScheduleItemNotFoundException
    {
        public OverheadCostScheduleItemNotFoundException(Guid id) : base("Overhead", id) { }
    }
}
