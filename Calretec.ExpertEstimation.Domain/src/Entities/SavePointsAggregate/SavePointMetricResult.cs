/*
 * Holds one named metric value saved with a save point, together with its result type. All
 * properties are publicly settable, and the parameterless constructor leaves the name null and the
 * result zero.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    [ProtoContract(Surrogate = typeof(SavePointMetricResultSurrogate))]
    public class SavePointMetricResult : ISavePointMetricResult
    {
        public SavePointMetricResult()
        {
        }

        public SavePointMetricResult(string metricName, MetricResultType resultType, decimal result)
        {
            MetricName = metricName;
            ResultType = resultType;
            Result = result;
        }

        public string MetricName { get; set; }
        public MetricResultType ResultType { get; set; }
        public decimal Result { get; set; }
    }
}
