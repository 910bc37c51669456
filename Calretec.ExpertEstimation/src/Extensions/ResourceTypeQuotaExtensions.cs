using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// Turns per resource type totals into quotas (each total's share of the sum, so the quotas add
    /// up to one), keeping every resource type as a key.
    /// </summary>
    public static class ResourceTypeQuotaExtensions
    {
        /// <summary>
        /// A null total counts as zero; when the sum is zero every quota is zero.
        /// </summary>
        public static IDictionary<ResourceType, decimal?> CalculateResourceTypeQuotasFromTotal(this IDictionary<ResourceType, decimal?> totals)
        {
            var sum = totals.Values.Sum(v => v ?? decimal.Zero);
            return totals.ToDictionary(t => t.Key, t => (decimal?)(sum == decimal.Zero ? decimal.Zero : (t.Value ?? decimal.Zero) / sum));
        }

        /// <summary>
        /// When the sum is zero every quota is zero.
        /// </summary>
        public static IDictionary<ResourceType, decimal> CalculateResourceTypeQuotasFromTotal(this IReadOnlyDictionary<ResourceType, decimal> totals)
        {
            var sum = totals.Values.Sum();
            return totals.ToDictionary(t => t.Key, t => sum == decimal.Zero ? decimal.Zero : t.Value / sum);
        }
    }
}
