/*
 * Accumulates escalation amounts per resource id and per date, summing values that land on the
 * same resource and date. Single values, sets of other instances and the combining constructor all
 * go through AccumulateForResource, which copies values into its own inner dictionaries instead of
 * keeping the caller's. GetResourceTypeTotals then rolls the per-date amounts up into totals per
 * resource type, using resource results looked up by id.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
	[DataContract]
	[ProtoContract(Surrogate = typeof(Surrogates.EscalatedResourceValueSurrogate))]
	public class EscalatedResourceValue : IGetPersisted
	{
		/// <summary>
		/// Backing field for ResourceValuesPerDatePerId; it stays null until the property is first
		/// read or set.
		/// </summary>
		private IDictionary<Guid, Dictionary<DateTime, decimal>> _resourceValuesPerDatePerId;

		[JsonConstructor]
		public EscalatedResourceValue(IDictionary<Guid, Dictionary<DateTime, decimal>> resourceValuesPerDatePerId)
		{
			ResourceValuesPerDatePerId = resourceValuesPerDatePerId;
		}

		public EscalatedResourceValue()
		{
		}

		/// <summary>
		/// Builds a combined instance in which each resource and date holds the sum across all the
		/// given instances.
		/// </summary>
		public EscalatedResourceValue(IReadOnlyCollection<EscalatedResourceValue> fromEscalatedResourceValues)
			: this()
		{
			AddValues(fromEscalatedResourceValues);
		}

		[DataMember]
		[JsonProperty("RVPDPId")]
		public IDictionary<Guid, Dictionary<DateTime, decimal>> ResourceValuesPerDatePerId
		{
			// Created empty on first read, so callers never see null, even after the JSON
			// constructor was passed null.
			get => _resourceValuesPerDatePerId ?? (_resourceValuesPerDatePerId = new Dictionary<Guid, Dictionary<DateTime, decimal>>());
			private set => _resourceValuesPerDatePerId = value;
		}

		public void AddValue(Guid resourceId, DateTime date, decimal value)
		{
			AccumulateForResource(resourceId, new Dictionary<DateTime, decimal> { { date, value } });
		}

		/// <summary>
		/// Null or empty input does nothing, and null entries in the collection are skipped.
		/// </summary>
		public void AddValues(IReadOnlyCollection<EscalatedResourceValue> escalatedValues)
		{
			if (escalatedValues.IsNullOrEmpty()) return;

			foreach (var er in escalatedValues)
				if (er is not null)
				{
					foreach (var vals in er.ResourceValuesPerDatePerId)
						AccumulateForResource(vals.Key, vals.Value);
				}
		}

		/// <summary>
		/// Every non-group resource type starts as null, and only a nonzero per-resource sum turns
		/// it into a number. Null therefore means no nonzero amount was found, while zero can still
		/// result from amounts that cancel. For example, resource A of type X with {d1: 10, d2: 5}
		/// adds 15, then resource B of type X with {d1: -15} adds -15, leaving X at 0. Resources
		/// with no entry in resourceResults are ignored.
		/// </summary>
		public IDictionary<Enums.ResourceType, decimal?> GetResourceTypeTotals(IDictionary<Guid, IResourceCalculationResultSummary> resourceResults)
		{
			var resourceValues = Constants.CommonConstants.NonGroupResourceTypes
				.ToDictionaryWithCapacity(k => k, v => (decimal?)null);
			foreach (var kvpValue in ResourceValuesPerDatePerId)
			{
				if (resourceResults.TryGetValue(kvpValue.Key, out var result))
				{
					// A null date map counts as zero.
					var total = kvpValue.Value?.Values.Sum() ?? decimal.Zero;
					if (total != decimal.Zero)
						resourceValues[result.ResourceType] = resourceValues[result.ResourceType].GetValueOrDefault() + total;
				}
			}

			return resourceValues;
		}

		/// <summary>
		/// Creates the resource entry and each date entry at zero before adding, so a zero value
		/// still records its date: an existing {d1: 10} plus {d1: 5, d2: 0} gives {d1: 15, d2: 0}.
		/// </summary>
		private void AccumulateForResource(Guid resourceId, IDictionary<DateTime, decimal> escalationValueByDate)
		{
			if (!ResourceValuesPerDatePerId.ContainsKey(resourceId))
			{
				ResourceValuesPerDatePerId.Add(resourceId, new Dictionary<DateTime, decimal>());
			}

			var resources = ResourceValuesPerDatePerId[resourceId];

			foreach (var values in escalationValueByDate)
			{
				var dt = values.Key;
				if (!resources.ContainsKey(dt))
				{
					resources.Add(dt, decimal.Zero);
				}

				if (values.Value != decimal.Zero)
					resources[dt] += values.Value;
			}
		}
	}
}
