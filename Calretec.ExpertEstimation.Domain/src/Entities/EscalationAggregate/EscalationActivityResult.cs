/*
 * Holds the escalation results of one activity, keyed by item id, and can merge further item
 * results into them or sum them into one escalated value.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate
{
	[ProtoContract(Surrogate = typeof(Surrogates.EscalationActivityResultSurrogate))]
	public class EscalationActivityResult : IEscalationActivityResult
	{
		public EscalationActivityResult()
		{
			ItemEscalationResults = new Dictionary<Guid, IEscalationItemResult>();
		}

		public EscalationActivityResult(Guid id)
		{
			Id = id;
			ItemEscalationResults = new Dictionary<Guid, IEscalationItemResult>();
		}

		[JsonConstructor]
		public EscalationActivityResult(Guid id, IDictionary<Guid, IEscalationItemResult> itemEscalationResults)
		{
			Id = id;
			ItemEscalationResults = itemEscalationResults;
		}

		[JsonIgnore]
		public EscalatedResourceValue SummarisedResourceEscalationValues
		{
			get
			{
				// Builds a new merged instance on every read from all item results, summed per
				// resource and date; JsonIgnore keeps this derived value out of JSON.
				return new EscalatedResourceValue(ItemEscalationResults.Values.Select(ier => ier.ResourceEscalationValues).ToArray());
			}
		}

		public IDictionary<Guid, IEscalationItemResult> ItemEscalationResults { get; set; }

		/// <summary>
		/// Items are matched by key. A missing key first gets a new empty item result, then the
		/// incoming values are added date by date, so merging the same results twice doubles them.
		/// </summary>
		public void MergeResults(IDictionary<Guid, IEscalationItemResult> itemEscalationResults)
		{
			foreach (var result in itemEscalationResults)
			{
				if (!ItemEscalationResults.ContainsKey(result.Key))
				{
					ItemEscalationResults.Add(result.Key, new EscalationItemResult());
				}

				ItemEscalationResults[result.Key].ResourceEscalationValues.AddValues(new[] { result.Value.ResourceEscalationValues });
			}
		}

		public Guid Id { get; set; }
	}
}
