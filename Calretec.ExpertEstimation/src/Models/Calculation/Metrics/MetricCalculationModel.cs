/*
 * Holds one metric's identity, optional Minimum and Maximum bounds, result type and calculation
 * sheet. It also holds a Total that starts null and is filled in afterwards. Every property is set
 * in the constructor and nowhere else, except Total, which only SetTotal changes.
 */
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Models.Calculation.Metrics
{
    public class MetricCalculationModel : IMetricCalculationModel
    {
        public MetricCalculationModel(
            Guid id,
            string name,
            string description,
            decimal? minimum,
            decimal? maximum,
            MetricResultType resultType,
            IMetricCalculationSheetCalculationModel calculationSheet)
        {
            Id = id;
            Name = name;
            Description = description;
            Minimum = minimum;
            Maximum = maximum;
            ResultType = resultType;
            CalculationSheet = calculationSheet;
        }

        public Guid Id { get; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public decimal? Minimum { get; private set; }
        public decimal? Maximum { get; private set; }
        public MetricResultType ResultType { get; }
        public decimal? Total { get; private set; }
        public IMetricCalculationSheetCalculationModel CalculationSheet { get; }

        /// <summary>
        /// Accepts null, which resets Total to having no value.
        /// </summary>
        public void SetTotal(decimal? total)
        {
            Total = total;
        }
    }
}
