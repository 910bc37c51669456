using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Calculations.CalculatedEntities
{
    /// <summary>
    /// The quantities of matrix items a calculation used. Two usages are equal when they hold the
    /// same quantities.
    /// </summary>
    public class MatrixItemUsage
    {
        public MatrixItemUsage()
        {
            Quantities = new Dictionary<MatrixItemIdentifier, decimal>();
        }

        /// <summary>
        /// Takes the given map as it is when it is a dictionary; null gives an empty map.
        /// </summary>
        public MatrixItemUsage(IDictionary<MatrixItemIdentifier, decimal> quantities)
        {
            Quantities = quantities as Dictionary<MatrixItemIdentifier, decimal>
                         ?? (quantities == null ? new Dictionary<MatrixItemIdentifier, decimal>() : new Dictionary<MatrixItemIdentifier, decimal>(quantities));
        }

        /// <summary>
        /// The sum of the given usages, each multiplied by <paramref name="factor"/>.
        /// </summary>
        public MatrixItemUsage(IEnumerable<MatrixItemUsage> usages, decimal factor)
            : this()
        {
            AddQuantities(usages, factor);
        }

        public Dictionary<MatrixItemIdentifier, decimal> Quantities { get; }

        public decimal? GetQuantity(MatrixItemIdentifier identifier)
        {
            return identifier != null && Quantities.TryGetValue(identifier, out var quantity) ? quantity : (decimal?)null;
        }

        public void AddQuantity(MatrixItemIdentifier identifier, decimal quantity)
        {
            if (identifier == null)
            {
                return;
            }

            Quantities.TryGetValue(identifier, out var current);
            Quantities[identifier] = current + quantity;
        }

        /// <summary>
        /// Adds the usages scaled by <paramref name="numerator"/> / <paramref name="denominator"/>;
        /// null usages and a zero denominator add nothing.
        /// </summary>
        public void AddQuantities(IEnumerable<MatrixItemUsage> usages, decimal numerator = decimal.One, decimal denominator = decimal.One)
        {
            if (usages == null || denominator == decimal.Zero)
            {
                return;
            }

            var factor = numerator / denominator;
            foreach (var usage in usages.Where(u => u != null).ToArray())
            {
                foreach (var quantity in usage.Quantities.ToArray())
                {
                    AddQuantity(quantity.Key, quantity.Value * factor);
                }
            }
        }

        public void Clear()
        {
            Quantities.Clear();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is MatrixItemUsage other
                   && Quantities.Count == other.Quantities.Count
                   && Quantities.All(i => other.Quantities.TryGetValue(i.Key, out var value) && value == i.Value);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hash = 17;
                foreach (var quantity in Quantities)
                {
                    hash ^= quantity.Key.GetHashCode() ^ quantity.Value.GetHashCode();
                }

                return hash * 31 + Quantities.Count;
            }
        }
    }
}
