/*
 * Holds one metric calculation sheet's optional total and its per-line results, serialized to JSON
 * with short names and to Protobuf through a surrogate.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;

[ProtoContract(Surrogate = typeof(MetricCalculationSheetCalculationResultSurrogate))]
public class MetricCalculationSheetCalculationResult : Entity, IMetricCalculationSheetCalculationResult
{
    private readonly List<IMetricCalculationSheetLineCalculationResult> _lineResults = new List<IMetricCalculationSheetLineCalculationResult>();

    public MetricCalculationSheetCalculationResult()
    {
    }

    /// <summary>
    /// Creates an empty result with the given id, for use within this assembly.
    /// </summary>
    internal MetricCalculationSheetCalculationResult(Guid id)
        : base(id)
    {
    }

    [JsonConstructor]
    public MetricCalculationSheetCalculationResult(
        Guid id,
        IEnumerable<IMetricCalculationSheetLineCalculationResult> lineResults,
        decimal? total)
        : base(id)
    {
        Total = total;
        // A null lineResults leaves the list empty.
        if (lineResults != null)
        {
            _lineResults.AddRange(lineResults);
        }
    }

    [JsonProperty("T")]
    public decimal? Total { get; set; }

    /// <summary>
    /// Returns the backing list itself, so callers who add or remove lines change this result
    /// directly.
    /// </summary>
    [JsonProperty("LR")]
    public List<IMetricCalculationSheetLineCalculationResult> LineResults => _lineResults;
}
