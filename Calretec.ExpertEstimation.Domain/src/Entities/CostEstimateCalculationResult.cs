/*
 * Holds the result of calculating a whole cost estimate: two totals, the per-line results, and
 * resource and matrix item usage. It is serialized with short JSON keys and, through a surrogate,
 * with protobuf. UpdateResult copies another result's values into this instance. The line result
 * list itself is never replaced.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate
{
    [DataContract]
    [ProtoBuf.ProtoContract(Surrogate = typeof(Surrogates.CostEstimateCalculationResultSurrogate))]
    public class CostEstimateCalculationResult : Entity, ICostEstimateCalculationResult
    {
        /// <summary>
        /// Only cleared and refilled, never reassigned. Both LineResults properties therefore
        /// return this same list object at all times.
        /// </summary>
        private readonly List<ICostEstimateLineCalculationResult> _lineResults = new List<ICostEstimateLineCalculationResult>();

        /// <summary>
        /// A null lineResults leaves the list empty. The usage values are stored as given, without
        /// substituting empty ones.
        /// </summary>
        [JsonConstructor]
        public CostEstimateCalculationResult(ResourceUsage resourceUsage, MatrixItemUsage matrixItemUsage, IEnumerable<ICostEstimateLineCalculationResult> lineResults, decimal total, decimal totalExcludingResourcesWithSellRates)
        {
            ResourceUsage = resourceUsage;
            MatrixItemUsage = matrixItemUsage;
            Total = total;
            TotalExcludingResourcesWithSellRates = totalExcludingResourcesWithSellRates;
            if (lineResults != null)
            {
                _lineResults.AddRange(lineResults);
            }
        }

        /// <summary>
        /// Starts with empty usage objects. Both totals are zero and no line results are present.
        /// </summary>
        public CostEstimateCalculationResult()
        {
            ResourceUsage = new ResourceUsage();
            MatrixItemUsage = new MatrixItemUsage();
        }

        [JsonProperty("T")]
        public decimal Total { get; set; }

        [JsonProperty("TERWSR")]
        public decimal TotalExcludingResourcesWithSellRates { get; set; }

        [DataMember]
        [JsonProperty("LR")]
        public List<ICostEstimateLineCalculationResult> LineResults
        { 
            get { return _lineResults; }
        }

        /// <summary>
        /// The interface view returns the same list typed as IList, so adding through it changes
        /// this result.
        /// </summary>
        IList<ICostEstimateLineCalculationResult> ICostEstimateCalculationResult.LineResults => _lineResults;

        [JsonProperty("RU")]
        public ResourceUsage ResourceUsage { get; private set; }

        [JsonProperty("MIU")]
        public MatrixItemUsage MatrixItemUsage { get; private set; }

        /// <summary>
        /// Takes the figures of a newer calculation in place, keeping this instance and its id.
        /// </summary>
        public void UpdateResult(ICostEstimateCalculationResult newResultData)
        {
            // Each figure is overwritten, including with zero, so nothing from the previous
            // calculation survives.
            Total = newResultData.Total;
            TotalExcludingResourcesWithSellRates = newResultData.TotalExcludingResourcesWithSellRates;
            ResourceUsage = newResultData.ResourceUsage;
            MatrixItemUsage = newResultData.MatrixItemUsage;
            // Clearing first stops old line results from mixing with the new ones. When the new
            // data has no line list, this result ends with none.
            _lineResults.Clear();
            if (newResultData.LineResults != null)
            {
                _lineResults.AddRange(newResultData.LineResults);
            }
        }

        /// <summary>
        /// Combines Total, the line list, ResourceUsage and the second total by multiplying by 397
        /// and XOR-ing. The unchecked block lets the multiplication wrap on overflow instead of
        /// throwing. MatrixItemUsage is not part of the hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = Total.GetHashCode();
                // List<T> does not override GetHashCode. This term therefore depends on the list
                // object, not on its contents.
                hashCode = (hashCode * 397) ^ (LineResults != null ? LineResults.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ResourceUsage != null ? ResourceUsage.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ TotalExcludingResourcesWithSellRates.GetHashCode();
                return hashCode;
            }
        }
    }
}
