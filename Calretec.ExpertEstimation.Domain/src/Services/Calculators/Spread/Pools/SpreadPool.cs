/*
 * Keeps a running decimal per resource type and sums them for Total, so spreading code can add
 * value by resource type and later take it back. Only keys found in
 * CommonConstants.NonGroupResourceTypes are counted, and any other key is skipped without error.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools
{
    public class SpreadPool : ISpreadPool
    {
        private readonly Dictionary<ResourceType, decimal> _resTypeValues;

        public SpreadPool(string poolName)
        {
            Name = poolName;
            _resTypeValues = new Dictionary<ResourceType, decimal>();
        }

        public string Name { get; }

        public decimal Total
        {
            // An empty pool sums to 0.
            get { return _resTypeValues.Values.Sum(); }
        }

        public IReadOnlyDictionary<ResourceType, decimal> ResourceTypeTotals
        {
            // ReadOnlyDictionary wraps the live dictionary rather than copying it, so a view taken
            // earlier still shows later additions.
            get { return new ReadOnlyDictionary<ResourceType, decimal>(_resTypeValues); }
        }

        /// <summary>
        /// A type seen for the first time starts at 0, and a null value counts as 0. For example,
        /// adding {A: 5, B: null} to an empty pool gives A 5, B 0 and Total 5, if A and B are
        /// non-group types.
        /// </summary>
        public void AddResourceTypeValueToPool(IDictionary<ResourceType, decimal?> typeValues)
        {
            foreach (var resTypeValue in
                typeValues.Where(t => CommonConstants.NonGroupResourceTypes.Contains(t.Key)))
            {
                if (!_resTypeValues.ContainsKey(resTypeValue.Key))
                {
                    _resTypeValues.Add(resTypeValue.Key, 0);
                }
                _resTypeValues[resTypeValue.Key] += resTypeValue.Value.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Mirror of AddResourceTypeValueToPool. Nothing holds a total at zero or above, so
        /// removing {A: 2} from an empty pool leaves A at -2.
        /// </summary>
        public void RemoveResourceTypeValueFromPool(IDictionary<ResourceType, decimal?> typeValues)
        {
            foreach (var resTypeValue in
                typeValues.Where(t => CommonConstants.NonGroupResourceTypes.Contains(t.Key)))
            {
                if (!_resTypeValues.ContainsKey(resTypeValue.Key))
                {
                    _resTypeValues.Add(resTypeValue.Key, 0);
                }
                _resTypeValues[resTypeValue.Key] -= resTypeValue.Value.GetValueOrDefault();
            }
        }
    }
}
