/*
 * Holds the calculated total of a metric calculation sheet, identified by id, along with the
 * result for each line. The single-argument constructor gives a result with no lines and a null
 * total.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Models.Metrics
{
    public class MetricCalculationSheetCalculationResultDomainModel : IMetricCalculationSheetCalculationResultDomainModel
    {
        public MetricCalculationSheetCalculationResultDomainModel(Guid id)
        {
            Id = id;
            LineResults = new List<IMetricCalculationSheetLineCalculationResultDomainModel>();
        }

        public MetricCalculationSheetCalculationResultDomainModel(Guid id, decimal? total,
            IMetricCalculationSheetLineCalculationResultDomainModel[] lineResults)
            : this(id)
        {
            Total = total;
            // Copies the array into a new list that replaces the empty one made by the chained
            // constructor; a null array makes the List constructor throw.
            LineResults = new List<IMetricCalculationSheetLineCalculationResultDomainModel>(lineResults);
        }

        public Guid Id { get; }

        public decimal? Total { get; set; }

        public List<IMetricCalculationSheetLineCalculationResultDomainModel> LineResults { get; }
    }
}
