/*
 * Holds a project's list of metric calculation sheet results behind a private list, serialized
 * through a protobuf surrogate and rebuilt from JSON through the marked constructor. Callers read
 * the list as an enumerable, and SetResults swaps its whole contents in place.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate
{
	#region Data
	[ProtoContract(Surrogate = typeof(MetricCalculationResultsSurrogate))]
	public class MetricCalculationResults : CalculatedAggregateWithinAProject
	{
		private readonly List<IMetricCalculationSheetCalculationResult> _results = new List<IMetricCalculationSheetCalculationResult>();

		public MetricCalculationResults() { }
		
		public MetricCalculationResults(Guid projectId) : base(projectId) { }

		[JsonConstructor]
		public MetricCalculationResults(Guid projectId, IEnumerable<IMetricCalculationSheetCalculationResult> results, DateTimeOffset? lastCalculated) : base(projectId, lastCalculated)
		{
			// A null results sequence leaves the list empty instead of throwing, while the project
			// id and last-calculated time still reach the base.
			if (results == null) { return; }
			
			_results.AddRange(results);
		}

		public IEnumerable<IMetricCalculationSheetCalculationResult> Results => _results;

		public void SetResults(IEnumerable<IMetricCalculationSheetCalculationResult> results)
		{
			// Clearing first makes this a full replacement rather than a merge; because the clear
			// runs before AddRange, a null argument leaves the list already emptied when AddRange
			// throws.
			_results.Clear();
			_results.AddRange(results);
		}
	}
	#endregion




}
