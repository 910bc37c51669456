/*
 * Defines a metric entity: a name, description, optional minimum and maximum, a result type and
 * the calculation sheet behind it, all fixed once constructed and serialized through a protobuf
 * surrogate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums.Metrics;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate
{
	#region Data
	[ProtoContract(Surrogate = typeof(MetricSurrogate))]
	public class Metric : Entity, IMetric
	{
		private readonly MetricCalculationSheet _calculationSheet;

		public Metric() { }

		public Metric(Guid id, string name, string description, decimal? minimum, decimal? maximum, MetricResultType resultType, MetricCalculationSheet calculationSheet) : base(id)
		{
			Name = name;
			Description = description;
			Minimum = minimum;
			Maximum = maximum;
			ResultType = resultType;
			// A null sheet becomes an empty one, so after this constructor CalculationSheet is
			// never null; the parameterless constructor leaves the field null.
			_calculationSheet = calculationSheet ?? new MetricCalculationSheet();
		}
		
		public string Name { get; }
		public string Description { get; }
		/// <summary>
		/// Both bounds are optional and stored as given; nothing here checks that Minimum does not
		/// exceed Maximum.
		/// </summary>
		public decimal? Minimum { get; }
		public decimal? Maximum { get; }
		public MetricResultType ResultType { get; }
		public IMetricCalculationSheet CalculationSheet => _calculationSheet;
	}
	#endregion


}
