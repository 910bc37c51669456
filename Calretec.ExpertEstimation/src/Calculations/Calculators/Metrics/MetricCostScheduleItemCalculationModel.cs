using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Metrics
{
    /// <summary>
    /// Carries a cost schedule item's data for metric formulas. The parameterless constructor
    /// leaves UserColumnValues null.
    /// </summary>
    public class MetricCostScheduleItemCalculationModel : IMetricCostScheduleItemCalculationModel
    {
        public MetricCostScheduleItemCalculationModel()
        {
        }

        /// <summary>
        /// The dictionary is stored as given, so later changes to it by the caller show through.
        /// </summary>
        public MetricCostScheduleItemCalculationModel(Guid id, CostScheduleType costScheduleType, bool isRoot, decimal? quantity, string unit, Dictionary<Guid, string> userColumnValues)
        {
            Id = id;
            CostScheduleType = costScheduleType;
            IsRoot = isRoot;
            Quantity = quantity;
            Unit = unit;
            UserColumnValues = userColumnValues;
        }

        /// <summary>
        /// The item's ID.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The type of the cost schedule item.
        /// </summary>
        public CostScheduleType CostScheduleType { get; set; }

        /// <summary>
        /// Determines whether this item is a root item (i.e. it is at the top level of the tree).
        /// </summary>
        public bool IsRoot { get; set; }

        /// <summary>
        /// Quantity.
        /// </summary>
        public decimal? Quantity { get; set; }

        /// <summary>
        /// The unit.
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Any relevant values for user defined columns.
        /// </summary>
        public Dictionary<Guid, string> UserColumnValues { get; set; }
    }
}
