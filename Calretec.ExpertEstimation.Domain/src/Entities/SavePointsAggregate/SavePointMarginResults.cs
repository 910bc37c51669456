/*
 * Holds the two nullable margin totals saved with a save point: the overall margin and the share
 * from resources with sell rates. Both are set only through the JSON constructor; protobuf uses a
 * surrogate.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    [ProtoContract(Surrogate = typeof(SavePointMarginResultsSurrogate))]
    public class SavePointMarginResults : ISavePointMarginResults
    {
        public SavePointMarginResults() { }

        [JsonConstructor]
        public SavePointMarginResults(decimal? marginTotal, decimal? marginTotalFromResourcesWithSellRates)
        {
            MarginTotal = marginTotal;
            MarginTotalFromResourcesWithSellRates = marginTotalFromResourcesWithSellRates;

        }

        public decimal? MarginTotal { get; }

        public decimal? MarginTotalFromResourcesWithSellRates { get; }
    }
}
