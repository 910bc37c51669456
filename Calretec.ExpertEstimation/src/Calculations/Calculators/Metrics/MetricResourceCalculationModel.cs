/*
 * A settable data holder for a resource's Id, its supplier and its user column values keyed by
 * column Id.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Metrics
{
    public class MetricResourceCalculationModel : IMetricResourceCalculationModel
    {
        /// <inheritdoc />
        public Guid Id { get; set; }

        /// <inheritdoc />
        public string Supplier { get; set; }

        /// <inheritdoc />
        public Dictionary<Guid, string> UserColumnValues { get; set; }
    }
}
