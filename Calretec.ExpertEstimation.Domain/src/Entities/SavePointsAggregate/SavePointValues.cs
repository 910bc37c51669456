/*
 * Groups the four result sets stored in a save point: estimated costs, margins, project totals and
 * metrics. Each is held as an interface reference exactly as passed to the JSON constructor, so
 * any of them may be null. The parameterless constructor leaves all four null.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    [ProtoContract(Surrogate = typeof(SavePointValuesSurrogate))]
    public class SavePointValues : ISavePointValues
    {
        public SavePointValues()
        {
        }

        [JsonConstructor]
        public SavePointValues(ISavePointEstimatedCostResults costResults, ISavePointMarginResults marginResults, ISavePointProjectResults projectResults, ISavePointMetricResults metricResults)
        {
            CostResults = costResults;
            MarginResults = marginResults;
            ProjectResults = projectResults;
            MetricResults = metricResults;
        }

        public ISavePointProjectResults ProjectResults { get; }
        public ISavePointEstimatedCostResults CostResults { get; }
        public ISavePointMarginResults MarginResults { get; }
        public ISavePointMetricResults MetricResults { get; }
    }
}
