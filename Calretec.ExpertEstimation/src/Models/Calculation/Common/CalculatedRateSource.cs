/*
 * A rate from one rate source, with its display name and which kind of source it is, such as
 * Highest or Lowest.
 */
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Models.Calculation.Common
{
    public class CalculatedRateSource
    {
        public decimal Rate { get; set; }
        public Guid RateSourceId { get; set; }
        public string DisplayName { get; set; }
        public CalculatedRateSourceType RateSourceType { get; set; }
    }
}
