using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    /// <summary>
    /// Represents a pool of resource type and its values as subtotal.
    /// This is being used in the head pool especially.
    /// </summary>
    public class SpreadPool : ISpreadPool
    {
        private readonly Dictionary<ResourceType, decimal> _resTypeValues;
        private readonly string _name;

        /// <summary>
        /// Cteate new pool using its name for the debugging
        /// </summary>
        public SpreadPool(string poolName)
        {
            _name = poolName;
            _resTypeValues = new Dictionary<ResourceType, decimal>();
        }

        /// <summary>
        /// Pool name. For debugging and erroring.
        /// </summary>
        public string Name => _name;

        /// <summary>
        /// Total 
        /// </summary>
        public decimal Total => _resTypeValues.Values.Sum();

        /// <summary>
        /// Return the values in the resource type val. dict as read only dict
        /// </summary>
        public IReadOnlyDictionary<ResourceType, decimal> ResourceTypeTotals
            => new ReadOnlyDictionary<ResourceType, decimal>(_resTypeValues);

        public void AddResourceTypeValueToPool(IDictionary<ResourceType, decimal?> typeValues)
        {
            // Only non-group resource types are pooled; any other keys are silently ignored.
            foreach (var v in typeValues.Where(t => ResourceTypeExtensions.NonGroupResourceTypes().Contains(t.Key)))
            {
                // Seed missing types with zero, since the compound assignment reads the indexer
                // first and would throw KeyNotFoundException.
                if (!_resTypeValues.ContainsKey(v.Key)) _resTypeValues.Add(v.Key, decimal.Zero);
                // A null value adds nothing.
                _resTypeValues[v.Key] += (v.Value ?? 0);
            }
        }

        public void RemoveResourceTypeValueFromPool(IDictionary<ResourceType, decimal?> typeValues)
        {
            foreach (var v in typeValues.Where(t => ResourceTypeExtensions.NonGroupResourceTypes().Contains(t.Key)))
            {
                // A type never added starts at zero here, so removing it leaves a negative
                // subtotal.
                if (!_resTypeValues.ContainsKey(v.Key)) _resTypeValues.Add(v.Key, decimal.Zero);
                _resTypeValues[v.Key] -= (v.Value ?? 0);
            }
        }

        /// <summary>
        /// Return the total of the current pool over the total of the lug pool, return zero if total is too small
        /// </summary>
        public decimal IsPercentageOf(decimal overallTotal)
        {
            // Returns a ratio, not a percentage: a Total of 25 over 100 gives 0.25. An
            // overallTotal that counts as approximately zero yields zero instead of dividing.
            return overallTotal.IsApproxZero() ? decimal.Zero : this.Total / overallTotal;
        }
    }
}
