/*
 * Holds the lines of a metric's calculation sheet in a private list that is filled only at
 * construction and read as an enumerable, with protobuf serialization going through a surrogate.
 */
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate
{
	#region Data
	[ProtoContract(Surrogate = typeof(MetricCalculationSheetSurrogate))]
	public class MetricCalculationSheet : IMetricCalculationSheet
	{
		private readonly List<IMetricCalculationSheetLine> _lines = new List<IMetricCalculationSheetLine>();

		public MetricCalculationSheet() { }
		
		public MetricCalculationSheet(IEnumerable<IMetricCalculationSheetLine> lines)
		{
			// A null sequence yields a sheet with no lines rather than an exception.
			if (lines == null) { return; }
			
			_lines.AddRange(lines);
		}

		public IEnumerable<IMetricCalculationSheetLine> Lines => _lines;
	}
	#endregion


}
