/*
 * Wraps the metric results saved with a save point. Results defaults to an empty array, but the
 * array constructor stores its argument as given, including null.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    [ProtoContract(Surrogate = typeof(SavePointMetricResultsSurrogate))]
    public class SavePointMetricResults : ISavePointMetricResults
    {
        public SavePointMetricResult[] Results { get; set; } = Array.Empty<SavePointMetricResult>();

        public SavePointMetricResults()
        {
        }

        public SavePointMetricResults(SavePointMetricResult[] results)
        {
            Results = results;
        }
    }
}
