using Calretec.ExpertEstimation.Collections;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ResourceTypeDictionaryExtensions
    {
        /// <summary>
        /// Takes an enumerable and an associated predicate to produce a resource type collection dictionary.
        /// </summary>
        /// <typeparam name="T">Item type of the collection</typeparam>
        /// <param name="collection">The collection to add</param>
        /// <param name="predicate">The predicate to constrain resource types on by item property</param>
        /// <param name="includeGroup">Determines whether or not the source collection is included in the dictionary</param>
        /// <returns></returns>
        public static ResourceTypeDictionary<System.Collections.Generic.IEnumerable<T>> ToResourceTypeCollectionDictionary<T>
            (this IEnumerable<T> collection, Func<T, ResourceType> predicate, bool includeGroup)
        {
            // Every key starts from an empty list, so types with no items appear as empty rather
            // than missing.
            ResourceTypeDictionary<IEnumerable<T>> resourceTypeDictionary = new ResourceTypeDictionary<System.Collections.Generic.IEnumerable<T>>(new List<T>(), includeGroup);

            collection.GroupBy(predicate).ForEach(g => 
            {
                // Group entries are kept only when includeGroup is set; every other type is always
                // kept.
                if (g.Key == ResourceType.Group & includeGroup || g.Key != ResourceType.Group)
                {
                    resourceTypeDictionary[g.Key] = g.ToList();
                }
            });

            return resourceTypeDictionary;
        }

        /// <summary>
        /// Calculates a resource type proportion of the whole dataset provided.
        /// </summary>
        /// <param name="resourceTypeTotals">The totals associated with the resource types in the model dataset.</param>
        /// <param name="total">(Optional) The total, if not provided will be calculated by summing the totals given in <paramref name="resourceTypeTotals"/></param>
        /// <param name="factorZeroTotal">If we should factor a proportion if the total is zero, otherwise it will result in a 0 proportion. For example, if set to true and there is 7 roles, each proportion would be (1/7).</param>
        /// <returns>A dictionary of resource type to proportion values, where the total of all values added together is 1.0</returns>
        public static IDictionary<ResourceType, decimal?> CalculateResourceTypeProportionsOfTotal
            (this IDictionary<ResourceType, decimal?> resourceTypeTotals, decimal? total = null, bool factorZeroTotal = false)
        {
            // Group types are excluded both from the proportions and from the computed total.
            var nonGroup = CommonConstants.NonGroupResourceTypes;

            var nonGroupTypePairs = resourceTypeTotals.Where(t => nonGroup.Contains(t.Key)).ToArray();
            
            // With total = 10 and values 2 and 8, the proportions are 0.2 and 0.8. A null value
            // gives a null proportion.
            var divisor = total ?? nonGroupTypePairs.Sum(t => t.Value);
            var nonGroupCount = nonGroupTypePairs.Count();
            return nonGroupTypePairs.ToDictionaryWithCapacity(k => k.Key, v =>
            {
                if (!divisor.IsNullOrApproxZero())
                    return v.Value / divisor;
                // With a zero or null total and factorZeroTotal, three types each get 1/3;
                // otherwise each gets 0.
                return factorZeroTotal ? 1M / nonGroupCount : 0;
            });
        }
        /// <summary>
        /// Calculates a resource type proportion of the whole dataset provided.
        /// </summary>
        /// <param name="resourceTypeTotals">The totals associated with the resource types in the model dataset.</param>
        /// <param name="total">(Optional) The total, if not provided will be calculated by summing the totals given in <paramref name="resourceTypeTotals"/></param>
        /// <param name="factorZeroTotal">If we should factor a proportion if the total is zero, otherwise it will result in a 0 proportion. For example, if set to true and there is 7 roles, each proportion would be (1/7).</param>
        /// <returns>A dictionary of resource type to proportion values, where the total of all values added together is 1.0</returns>
        public static IDictionary<ResourceType, decimal> CalculateResourceTypeProportionsOfTotal(this IEnumerable<KeyValuePair<ResourceType, decimal>> resourceTypeTotals,
            decimal? total = null, bool factorZeroTotal = false)
        {
            var nonGroup = CommonConstants.NonGroupResourceTypes;
            var nonGroupTypePairs = resourceTypeTotals.Where(t => nonGroup.Contains(t.Key)).ToArray();
            var divisor = total ?? nonGroupTypePairs.Sum(t => t.Value);
            var nonGroupCount = nonGroupTypePairs.Count();
            return nonGroupTypePairs.ToDictionary(k => k.Key, v =>
            {
                // An approximately zero divisor stands in for an empty total and avoids division
                // by zero.
                if (divisor.IsApproxZero())
                {
                    return factorZeroTotal ? 1M / nonGroupCount : 0;
                }
                return v.Value / divisor;
            });
        }

        /// <summary>
        /// Utility function to populate null value for non-grouped resource types in a dictionary
        /// </summary>
        /// <typeparam name="T">The type to default to</typeparam>
        /// <param name="source">The source dictionary to add to</param>
        /// <param name="defaultValue">The default value if one is not provided delegate: will default to default(T)</param>
        /// <param name="onlyBaseTypes">Should we only populate non-group types?</param>
        public static void PopulateResourceTypeDictionary<T>(this IDictionary<ResourceType, T> source, 
            Func<T> defaultValue = null, bool onlyBaseTypes = true)
        {
            // Without a factory, missing keys get default(T); the factory is called once for each
            // added key.
            defaultValue ??= () => default(T);

            var resourceTypes = onlyBaseTypes ? CommonConstants.NonGroupResourceTypes : CommonConstants.ResourceTypes;
            
           // Existing keys keep their values; only absent types are added.
           source.AddRange(resourceTypes.Where(t => !source.ContainsKey(t)).Select(t => new KeyValuePair<ResourceType, T>(t, defaultValue())));
        }
    }
}
