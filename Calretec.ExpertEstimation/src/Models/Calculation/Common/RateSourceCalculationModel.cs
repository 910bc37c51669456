using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Calretec.ExpertEstimation.Models.Calculation.Common
{
    /// <summary>
    /// Highest and lowest rate sources, keyed by rate item id.
    /// </summary>
    public class RateSourceCalculationModel
    {
        private readonly IReadOnlyDictionary<Guid, IReadOnlyCollection<CalculatedRateSource>> _results;

        public RateSourceCalculationModel(IReadOnlyDictionary<Guid, IReadOnlyCollection<CalculatedRateSource>> results)
        {
            // Null is rejected here, so lookups never need a null check.
            _results = results ?? throw new ArgumentNullException(nameof(results));
        }

        internal IReadOnlyDictionary<Guid, IReadOnlyCollection<CalculatedRateSource>> Results => _results;

        /// <summary>
        /// Throws KeyNotFoundException for an item that has no entry.
        /// </summary>
        private IReadOnlyCollection<CalculatedRateSource> this[Guid rateItemId] => _results[rateItemId];

        /// <summary>
        /// Get a <see cref="CalculatedRateSource"/> given a supplied <see
        /// cref="IHaveRateSourceFields"/> and a <paramref
        /// name="sourceType"/>.
        /// </summary>
        /// <param name="rateItemId">
        /// Unique identifier of the item attributed to the costs.
        /// </param>
        /// <param name="sourceType">
        /// Type of the source e.g. "Highest"/"Lowest"... Defined by <see
        /// cref="CalculatedRateSourceType"/>.
        /// </param>
        /// <returns>
        /// A requested type of <see cref="CalculatedRateSource"/> based on a
        /// given rate source e.g. Wrap point.
        /// </returns>
        public CalculatedRateSource GetForItemAndType(Guid rateItemId, CalculatedRateSourceType sourceType)
        {
            // Throws InvalidOperationException if the item has no source of the requested type.
            // When several match, the first in collection order wins.
            return this[rateItemId]
                .First(calculatedRateSource => calculatedRateSource.RateSourceType == sourceType);
        }

        public CalculatedRateSource GetForItemAndTypeId(Guid rateItemId, Guid typeId)
        {
            // Any id other than the highest-rate id, including an empty Guid, is treated as
            // Lowest.
            var sourceType = typeId == CommonConstants.HighestRateSourceId
                ? CalculatedRateSourceType.Highest
                : CalculatedRateSourceType.Lowest;

            return GetForItemAndType(rateItemId, sourceType);
        }
    }
}
