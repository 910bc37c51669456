/*
 * Groups a save point's four result sets (cost, margin, project and metric) into one protobuf
 * contract. Each implicit operator casts every part to its concrete type and lets that part's own
 * surrogate operator convert it, so the whole nested structure converts in one step. A null part
 * converts to null, and null input yields null.
 */
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SavePointValuesSurrogate
	{
		[ProtoMember(1)]
		public SavePointEstimatedCostResultsSurrogate CostResults { get; }
		[ProtoMember(2)]
		public SavePointMarginResultsSurrogate MarginResults { get; }
		[ProtoMember(3)]
		public SavePointProjectResultsSurrogate ProjectResults { get; }
		[ProtoMember(4)]
		public SavePointMetricResultsSurrogate MetricResults { get; }

		public SavePointValuesSurrogate()
		{
		}

		public SavePointValuesSurrogate(SavePointEstimatedCostResultsSurrogate costResults,
		                                SavePointMarginResultsSurrogate marginResults,
		                                SavePointProjectResultsSurrogate projectResults,
		                                SavePointMetricResultsSurrogate metricResults)
		{
			CostResults = costResults;
			MarginResults = marginResults;
			ProjectResults = projectResults;
			MetricResults = metricResults;
		}

		public static implicit operator SavePointValuesSurrogate(SavePointValues value)
		{
			if (value is null)
			{
				return null;
			}

			return
				new SavePointValuesSurrogate(
					(SavePointEstimatedCostResults)value.CostResults,
					(SavePointMarginResults)value.MarginResults,
					(SavePointProjectResults)value.ProjectResults,
					(SavePointMetricResults)value.MetricResults);
		}

		/// <summary>
		/// In this direction each surrogate is cast to its domain type through its own operator,
		/// and SavePointValues receives those domain objects.
		/// </summary>
		public static implicit operator SavePointValues(SavePointValuesSurrogate value)
		{
			if (value is null)
			{
				return null;
			}

			return
				new SavePointValues(
					(SavePointEstimatedCostResults)value.CostResults,
					(SavePointMarginResults)value.MarginResults,
					(SavePointProjectResults)value.ProjectResults,
					(SavePointMetricResults)value.MetricResults);
		}
	}
}
