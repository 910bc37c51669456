/*
 * Holds the project-level totals saved with a save point: project total, post-adjustments total
 * and provisional sum total. Each is nullable and get-only, set through the JSON constructor;
 * protobuf uses a surrogate.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Newtonsoft.Json;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    [ProtoContract(Surrogate = typeof(SavePointProjectResultsSurrogate))]
    public class SavePointProjectResults : ISavePointProjectResults
    {
        public SavePointProjectResults() { }

        [JsonConstructor]
        public SavePointProjectResults(decimal? projectTotal, decimal? postadjustmentsTotal, decimal? provisionalSumTotal)
        {
            ProjectTotal = projectTotal;
            PostadjustmentsTotal = postadjustmentsTotal;
            ProvisionalSumTotal = provisionalSumTotal;
        }

        public decimal? ProjectTotal { get; }
        public decimal? PostadjustmentsTotal { get; }
        public decimal? ProvisionalSumTotal { get; }
    }
}
