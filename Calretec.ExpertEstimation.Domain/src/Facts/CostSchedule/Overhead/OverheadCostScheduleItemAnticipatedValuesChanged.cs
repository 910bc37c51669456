/*
 * Fact recording a change to one of an overhead item's anticipated values, with
 * AnticipatedValueType naming which kind of value changed.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemAnticipatedValuesChanged : ProjectRelatedFact
    {
        public OverheadCostScheduleItemAnticipatedValuesChanged(Guid projectId, IOverheadCostScheduleItem item,
            decimal? previousValue, AnticipatedValueType anticipatedValueType) : base(projectId)
        {
            Item = item;
            PreviousValue = previousValue;
            AnticipatedValueType = anticipatedValueType;
        }

        public IOverheadCostScheduleItem Item { get; set; }

        /// <summary>
        /// Value before the change, or null when none was set; read it together with
        /// AnticipatedValueType to know which value it belongs to.
        /// </summary>
        public decimal? PreviousValue { get; set; }

        public AnticipatedValueType AnticipatedValueType { get; set; }
    }
}
